/// <summary>
/// Something an action hits; it answers with what came of it.
/// </summary>
internal interface IActionTarget
{
    IInfo Reaction(IInfo info);
}
