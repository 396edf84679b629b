// Stand-in for Unity's UnityEngine.CharacterController (engine API), headless.
using System;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags
    {
        Below = 4
    }

    /// <summary>
    /// A mover that always stands on the ground: nothing blocks it. For overlaps and casts it
    /// counts as a sphere of its radius at its center (never a trigger).
    /// </summary>
    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        public bool isGrounded
        {
            get { return true; }
        }

        /// <summary>Moves by motion (already scaled by the caller).</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            return CollisionFlags.Below;
        }

        /// <summary>Moves at speed units per second over Time.deltaTime on the ground plane; y stays.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            Vector3 step = new Vector3(speed.x, 0f, speed.z) * Time.deltaTime;
            transform.position = transform.position + step;
            return true;
        }

        internal override Shape GetShape()
        {
            return Shape.Sphere(transform.TransformPoint(center), radius * MaxAbs(transform.lossyScale));
        }
    }
}
