/// <summary>
/// Something set up from a table row (AAvatar). Nothing is called through this interface.
/// </summary>
internal interface ISetupByTable
{
}
