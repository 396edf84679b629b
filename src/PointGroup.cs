using System.Collections.Generic;
using System.Linq;
using UnityEngine;

internal class PointGroup : ScenePointInfo
{
    [SerializeField]
    private Transform[] childs;

    private float startTime = 0;

    private float waitTime = 0.5f;

    [SerializeField]
    private List<GameObject> colliders = new List<GameObject>();

    public override List<Transform> GetTransforms()
    {
        return new List<Transform>(childs);
    }

    /// <summary>
    /// Editor setup. It names the group from its type and id, then caches and renames its children
    /// in order for GetTransforms.
    /// </summary>
    [ContextMenu("Setup")]
    internal override void Setup()
    {
        gameObject.name = Type.ToString() + "_" + id;

        childs = new Transform[transform.childCount];
        for (var i = 0; i < transform.childCount; i++)
        {
            childs[i] = transform.GetChild(i);
            childs[i].name = "Children_" + i;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawCube(this.transform.position, Vector3.one * 3f);
    }

    /// <summary>
    /// Tracks non-player entities standing in the group. The timer starts when the first one
    /// arrives into an empty group.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        var entity = other.GetComponent<AMonoEntity>();
        if (!entity || entity is PlayerAvatar)
            return;
        if (!colliders.Contains(other.gameObject))
        {
            if (colliders.Count == 0)
            {
                startTime = Time.time;
            }
            colliders.Add(other.gameObject);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (colliders.Contains(other.gameObject))
        {
            colliders.Remove(other.gameObject);
        }
    }

    /// <summary>
    /// An entity deactivated or destroyed inside the trigger sends no exit event, so it is dropped here. While
    /// empty, and at least 0.5 s after the last first arrival, the group is released every frame.
    /// While occupied, InUse is called every frame.
    /// </summary>
    private void Update()
    {
        var list = new List<GameObject>(colliders);
        foreach (var other in list)
        {
            if (!other || !other.gameObject.activeInHierarchy)
            {
                colliders.Remove(other);
            }
        }
        if (colliders.Count == 0)
        {
            if (Time.time - startTime >= waitTime)
            {
                UnUse();
            }
        }
        else
        {
            InUse();
        }
    }
}
