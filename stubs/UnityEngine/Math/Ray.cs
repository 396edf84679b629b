// Stand-in for Unity's UnityEngine.Ray and RaycastHit (engine API), headless.
using System.Globalization;

namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

        public Vector3 GetPoint(float distance)
        {
            return m_Origin + m_Direction * distance;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Origin: {0}, Dir: {1}", m_Origin, m_Direction);
        }
    }

    /// <summary>One hit of a ray or sphere cast; filled by Physics.</summary>
    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;

        public Collider collider { get { return m_Collider; } }
        /// <summary>
        /// This stub always takes the collider's transform. Unity returns the attached Rigidbody's
        /// transform when there is one, and the collider's only otherwise.
        /// </summary>
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
    }
}
