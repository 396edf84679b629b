// Stand-in for Unity's UnityEngine.BoxCollider (engine API), headless: an axis-aligned box.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override Shape GetShape()
        {
            return Shape.Box(transform.TransformPoint(m_Center), Vector3.Scale(m_Size, transform.lossyScale));
        }
    }
}
