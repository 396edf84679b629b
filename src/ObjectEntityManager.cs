using System;
using System.Collections.Generic;

/// <summary>
/// A pool of plain objects of one AObjectEntity type, made by reflection (their constructors may be
/// non-public).
/// </summary>
internal class ObjectEntityManager : IEntityManager
{
    private Type type;
    private List<AObjectEntity> inUse = new List<AObjectEntity>();
    private Stack<AObjectEntity> parked = new Stack<AObjectEntity>();

    public ObjectEntityManager(Type type)
    {
        this.type = type;
    }

    /// <summary>
    /// Reuses a returned object or makes a new one, then calls SetManager and Init.
    /// </summary>
    internal AObjectEntity Creat()
    {
        AObjectEntity entity = parked.Count > 0 ? parked.Pop() : (AObjectEntity)Activator.CreateInstance(type, true);
        entity.SetManager(this);
        inUse.Add(entity);
        entity.Init();
        return entity;
    }

    /// <summary>
    /// Only an object in use is taken back, so a second call for the same one does nothing.
    /// </summary>
    internal void DestoryEntity(AObjectEntity entity)
    {
        if (!inUse.Remove(entity))
        {
            return;
        }
        entity.OnDestroyed();
        parked.Push(entity);
    }

    internal void DestroyAllEntity()
    {
        foreach (AObjectEntity entity in new List<AObjectEntity>(inUse))
        {
            DestoryEntity(entity);
        }
    }

    /// <summary>
    /// The live list of objects in use; copy it before returning objects while looping.
    /// </summary>
    internal List<AObjectEntity> GetInUseList()
    {
        return inUse;
    }
}
