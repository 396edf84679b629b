/// <summary>
/// Something that looks for targets (missiles). Nothing is called through this interface.
/// </summary>
internal interface IDetect
{
}
