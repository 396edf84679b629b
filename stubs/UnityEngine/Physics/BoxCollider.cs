// Stand-in for Unity's UnityEngine.BoxCollider (engine API), headless: an axis-aligned box.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Shape GetShape()
        {
            return Shape.Box(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
        }
    }
}
