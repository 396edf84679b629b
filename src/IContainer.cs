/// <summary>
/// A body that holds one content, e.g. an avatar holding its actor.
/// </summary>
public interface IContainer
{
    IContent GetContents();
}
