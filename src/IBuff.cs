/// <summary>
/// Something that carries buffs (AAvatar). Nothing is called through this interface.
/// </summary>
internal interface IBuff
{
}
