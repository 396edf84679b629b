// Stand-in for Unity's UnityEngine.SphereCollider (engine API), headless.
namespace UnityEngine
{
    /// <summary>
    /// Supplies queries and trigger steps a world-space sphere whose radius grows with the largest
    /// absolute scale axis, as Unity's does.
    /// </summary>
    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Shape GetShape()
        {
            return Shape.Sphere(transform.TransformPoint(center), radius * MaxAbs(transform.lossyScale));
        }
    }
}
