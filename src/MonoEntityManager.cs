using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of clones of one template (a Resources prefab or an inactive scene object). Returned
/// entities are deactivated and parked under TrashCan until Creat hands them out again.
/// </summary>
internal class MonoEntityManager : IEntityManager
{
    private AMonoEntity template;
    private Transform trashCan;
    private List<AMonoEntity> inUse = new List<AMonoEntity>();
    private List<AMonoEntity> parked = new List<AMonoEntity>();

    public MonoEntityManager(AMonoEntity template)
    {
        this.template = template;
        trashCan = new GameObject("TrashCan").transform;
    }

    /// <summary>
    /// Where returned entities wait; also the parent of entities made without one. Callers may
    /// re-parent it to keep it with their own objects.
    /// </summary>
    internal Transform TrashCan
    {
        get { return trashCan; }
    }

    internal AMonoEntity Creat()
    {
        return Creat(trashCan, template.transform.position, template.transform.eulerAngles);
    }

    internal AMonoEntity Creat(Transform parent)
    {
        return Creat(parent, template.transform.position, template.transform.eulerAngles);
    }

    internal AMonoEntity Creat(Vector3 position, Vector3 rotation)
    {
        return Creat(trashCan, position, rotation);
    }

    /// <summary>
    /// Reuses a parked entity or clones the template, places it (world position and Euler angles),
    /// activates it, then calls SetManager and Init.
    /// </summary>
    internal AMonoEntity Creat(Transform parent, Vector3 position, Vector3 rotation)
    {
        AMonoEntity entity = null;
        while (entity == null && parked.Count > 0)
        {
            // A parked clone destroyed with its parent is dropped.
            entity = parked[parked.Count - 1];
            parked.RemoveAt(parked.Count - 1);
        }
        if (entity == null)
        {
            entity = Object.Instantiate(template, parent);
        }
        else
        {
            entity.transform.SetParent(parent, false);
        }
        entity.transform.position = position;
        entity.transform.eulerAngles = rotation;
        entity.SetManager(this);
        inUse.Add(entity);
        entity.gameObject.SetActive(true);
        entity.Init();
        return entity;
    }

    /// <summary>
    /// Only an entity in use is taken back, so a second call for the same one does nothing.
    /// </summary>
    internal void DestoryEntity(AMonoEntity entity)
    {
        if (!inUse.Remove(entity))
        {
            return;
        }
        entity.OnDestroyed();
        if (entity)
        {
            entity.gameObject.SetActive(false);
            entity.transform.SetParent(trashCan, false);
            parked.Add(entity);
        }
    }

    internal void DestroyAllEntity()
    {
        foreach (AMonoEntity entity in new List<AMonoEntity>(inUse))
        {
            DestoryEntity(entity);
        }
    }

    /// <summary>
    /// The live list of entities in use; copy it before returning entities while looping.
    /// </summary>
    internal List<AMonoEntity> GetInUseList()
    {
        return inUse;
    }
}
