// Stand-in for Unity's UnityEngine.SphereCollider (engine API), headless.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] float m_Radius = 0.5f;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        internal override Shape GetShape()
        {
            return Shape.Sphere(transform.TransformPoint(m_Center), m_Radius * MaxAbs(transform.lossyScale));
        }
    }
}
