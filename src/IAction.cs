/// <summary>
/// Something that acts on targets (missiles). Nothing is called through this interface.
/// </summary>
internal interface IAction
{
}
