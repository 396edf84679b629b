/*
 * Base for entities that are not components and hand their own removal to an ObjectEntityManager;
 * subclasses supply Init and OnDestroyed.
 */
using UnityEngine;

internal abstract class AObjectEntity : IEntity
{
    protected AObjectEntity()
    {
    }

    private ObjectEntityManager manager;

    public void DestroyEntity()
    {
        manager.DestoryEntity(this);
    }

    public IEntityManager GetManager()
    {
        return manager;
    }

    public void SetManager(IEntityManager manager)
    {
        // Any other IEntityManager type is ignored, and the previous manager stays.
        if (manager is ObjectEntityManager)
            this.manager = (ObjectEntityManager)manager;
    }

    public abstract void Init();

    public abstract void OnDestroyed();
}
