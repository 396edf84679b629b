// Stand-in for Unity's UnityEngine.Rigidbody (engine API), headless: holds velocities, does not simulate.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [NonSerialized] Vector3 m_Velocity;
        [NonSerialized] Vector3 m_AngularVelocity;

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        /// <summary>Velocity of a world point moving with the body (pivot taken as center of mass).</summary>
        public Vector3 GetPointVelocity(Vector3 worldPoint)
        {
            return m_Velocity + Vector3.Cross(m_AngularVelocity, worldPoint - transform.position);
        }
    }
}
