/// <summary>
/// A pooled thing (AMonoEntity, AObjectEntity). Nothing is called through this interface.
/// </summary>
internal interface IEntity
{
}
