/// <summary>
/// What a container holds, e.g. an actor with its data.
/// </summary>
public interface IContent
{
    ActorData GetActorData();
}
