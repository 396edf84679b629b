// Stand-in for Unity's UnityEngine.Collider (engine API), headless: a simple world-space shape.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of the colliders. Shapes live in world space from the transform's position and
    /// lossyScale; rotation only turns the center offset, never the shape itself.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        /// <summary>The point of the shape nearest to position; position itself when inside.</summary>
        public Vector3 ClosestPoint(Vector3 position)
        {
            return GetShape().Closest(position);
        }

        /// <summary>Alive for physics: not destroyed, on an active object, enabled.</summary>
        internal virtual bool Live
        {
            get { return this && gameObject != null && gameObject.activeInHierarchy && enabled; }
        }

        internal abstract Shape GetShape();

        internal static float MaxAbs(Vector3 v)
        {
            return Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));
        }
    }

    /// <summary>A world-space sphere or axis-aligned box.</summary>
    internal struct Shape
    {
        public bool sphere;
        public Vector3 center;
        public float radius;
        public Vector3 min;
        public Vector3 max;

        public static Shape Sphere(Vector3 center, float radius)
        {
            return new Shape { sphere = true, center = center, radius = radius };
        }

        public static Shape Box(Vector3 center, Vector3 size)
        {
            Vector3 h = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
            return new Shape { sphere = false, center = center, min = center - h, max = center + h };
        }

        public Vector3 Closest(Vector3 p)
        {
            if (sphere)
            {
                Vector3 d = p - center;
                if (d.sqrMagnitude <= radius * radius)
                {
                    return p;
                }
                return center + d.normalized * radius;
            }
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }

        /// <summary>True when this shape touches a sphere (center c, radius r).</summary>
        public bool TouchesSphere(Vector3 c, float r)
        {
            return (Closest(c) - c).sqrMagnitude <= r * r;
        }

        public bool Overlaps(Shape o)
        {
            if (o.sphere)
            {
                return TouchesSphere(o.center, o.radius);
            }
            if (sphere)
            {
                return o.TouchesSphere(center, radius);
            }
            return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        }

        /// <summary>
        /// Distance along a ray (dir normalized) to this shape grown by pad, or -1 when missed or
        /// when the origin starts inside.
        /// </summary>
        public float Cast(Vector3 origin, Vector3 dir, float pad)
        {
            if (sphere)
            {
                float r = radius + pad;
                Vector3 m = origin - center;
                float c = Vector3.Dot(m, m) - r * r;
                if (c <= 0f)
                {
                    return -1f;
                }
                float b = Vector3.Dot(m, dir);
                if (b > 0f)
                {
                    return -1f;
                }
                float disc = b * b - c;
                if (disc < 0f)
                {
                    return -1f;
                }
                return -b - (float)Math.Sqrt(disc);
            }
            Vector3 lo = min - Vector3.one * pad;
            Vector3 hi = max + Vector3.one * pad;
            float tmin = float.NegativeInfinity;
            float tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-12f)
                {
                    if (origin[i] < lo[i] || origin[i] > hi[i])
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (lo[i] - origin[i]) / dir[i];
                float t2 = (hi[i] - origin[i]) / dir[i];
                if (t1 > t2)
                {
                    float t = t1;
                    t1 = t2;
                    t2 = t;
                }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax)
                {
                    return -1f;
                }
            }
            if (tmin <= 0f)
            {
                return -1f;
            }
            return tmin;
        }
    }
}
