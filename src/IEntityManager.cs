/// <summary>
/// The pool an entity belongs to (MonoEntityManager, ObjectEntityManager).
/// </summary>
internal interface IEntityManager
{
}
