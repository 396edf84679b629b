/*
 * A mine drop point that adds only editor helpers: Setup names the object from its type and id,
 * and a yellow gizmo marks it in the scene view.
 */
using UnityEngine;

internal class PointMine : ScenePointInfo
{
    [ContextMenu("Setup")]

    internal override void Setup()
    {
        gameObject.name = Type.ToString() + "_" + id;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawCube(transform.position, Vector3.one * 3f);
    }
}
