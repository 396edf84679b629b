/*
 * Base marker for a placed scene point. It carries a designer-set type and a numeric id, reports
 * its own transform or its child transforms as positions, and forwards occupancy changes to the
 * PointManager given by SetManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class ScenePointInfo : MonoBehaviour
{
    [SerializeField]
    private PointType type;

    private PointManager manager;

    /// <summary>
    /// 用于表示点位
    /// </summary>
    public int id;

    internal PointManager Manager { get => manager; }

    public PointType Type { get => type; }

    internal virtual void Setup()
    {
    }

    internal virtual void UnUse()
    {
        // SetManager must be called first, since UnUse and InUse use Manager without a null check.
        Manager.UnUse(this);
    }

    internal virtual void InUse()
    {
        Manager.InUse(this);
    }

    internal void SetManager(PointManager manager)
    {
        this.manager = manager;
    }

    public virtual List<Transform> GetTransforms()
    {
        // GetComponentsInChildren includes this object's own transform, so the list is never
        // empty.
        return new List<Transform>(GetComponentsInChildren<Transform>());
    }

    public virtual Transform GetTransform()
    {
        return transform;
    }
}
