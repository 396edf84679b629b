// Stand-in for Unity's UnityEngine.Physics (engine API), headless: queries and trigger messages.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        // Pairs that touched at the last step, in the order they were found.
        static List<Pair> touching = new List<Pair>();

        struct Pair
        {
            public Collider a;
            public Collider b;
        }

        sealed class PairComparer : IEqualityComparer<Pair>
        {
            public bool Equals(Pair p, Pair q)
            {
                return ReferenceEquals(p.a, q.a) && ReferenceEquals(p.b, q.b);
            }

            public int GetHashCode(Pair p)
            {
                return RuntimeHelpers.GetHashCode(p.a) * 31 + RuntimeHelpers.GetHashCode(p.b);
            }
        }

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (var c in Engine.FindAll<Collider>())
            {
                if (c.Live)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        // Queries skip trigger colliders, as if triggers sat on the engine's "Ignore Raycast"
        // layer: the tap on the house must reach the house's own box, not the range sphere around it.
        static List<Collider> QueryColliders()
        {
            var list = LiveColliders();
            list.RemoveAll(c => c.isTrigger);
            return list;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity);
        }

        /// <summary>The nearest non-trigger collider the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            float best = maxDistance;
            foreach (var c in QueryColliders())
            {
                float d = c.GetShape().Cast(ray.origin, ray.direction, 0f);
                if (d >= 0f && d <= best)
                {
                    best = d;
                    hit = true;
                    hitInfo.m_Collider = c;
                    hitInfo.m_Point = ray.GetPoint(d);
                }
            }
            return hit;
        }

        /// <summary>
        /// Every non-trigger collider the sphere touches while swept from origin along direction
        /// for maxDistance. A zero direction or distance is a plain overlap test. Colliders touched
        /// at the start have distance 0 and the point nearest the origin.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            bool sweep = dir.sqrMagnitude > 0f && maxDistance > 0f;
            foreach (var c in QueryColliders())
            {
                Shape s = c.GetShape();
                var h = new RaycastHit();
                h.m_Collider = c;
                if (s.TouchesSphere(origin, radius))
                {
                    h.m_Point = s.Closest(origin);
                    hits.Add(h);
                    continue;
                }
                if (!sweep)
                {
                    continue;
                }
                float d = s.Cast(origin, dir, radius);
                if (d >= 0f && d <= maxDistance)
                {
                    Vector3 at = origin + dir * d;
                    h.m_Point = s.Closest(at);
                    hits.Add(h);
                }
            }
            return hits.ToArray();
        }

        // Unity sends trigger messages only when one side of the pair moves as a body: a Rigidbody
        // (on the collider or a parent) or a CharacterController. The scripts' moving parties, the
        // beasts, always carry a CharacterController (AAvatar.GetCharacter), so the rule is kept:
        // it spares the static triggers (house range sphere, mines, spawn groups, tree) messages
        // about each other and about the house's own box.
        static bool IsBody(Collider c)
        {
            return c is CharacterController || c.attachedRigidbody != null;
        }

        /// <summary>
        /// One fixed step: OnTriggerEnter for pairs that started to touch, OnTriggerStay for pairs
        /// still touching, OnTriggerExit for pairs that parted or lost a side (disabled, inactive,
        /// destroyed; a destroyed side gets nothing). Each side receives the other collider.
        /// </summary>
        internal static void Step()
        {
            var live = LiveColliders();
            var shapes = new Shape[live.Count];
            var bodies = new bool[live.Count];
            for (int i = 0; i < live.Count; i++)
            {
                shapes[i] = live[i].GetShape();
                bodies[i] = IsBody(live[i]);
            }
            var now = new List<Pair>();
            var nowSet = new HashSet<Pair>(new PairComparer());
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i];
                    Collider b = live[j];
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    if (a.gameObject == b.gameObject || (!bodies[i] && !bodies[j]))
                    {
                        continue;
                    }
                    if (shapes[i].Overlaps(shapes[j]))
                    {
                        Pair p = Order(a, b);
                        now.Add(p);
                        nowSet.Add(p);
                    }
                }
            }
            var before = new HashSet<Pair>(touching, new PairComparer());
            var previous = touching;
            touching = now;
            foreach (var p in previous)
            {
                if (!nowSet.Contains(p))
                {
                    Send(p, "OnTriggerExit");
                }
            }
            foreach (var p in now)
            {
                Send(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            }
        }

        // A stable order for the two sides, so the same pair is found again next step.
        static Pair Order(Collider a, Collider b)
        {
            if (a.GetInstanceID() <= b.GetInstanceID())
            {
                return new Pair { a = a, b = b };
            }
            return new Pair { a = b, b = a };
        }

        static void Send(Pair p, string message)
        {
            if (p.a && p.a.gameObject)
            {
                p.a.gameObject.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver);
            }
            if (p.b && p.b.gameObject)
            {
                p.b.gameObject.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
