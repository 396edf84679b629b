// Stand-in for Unity's UnityEngine.Transform and RectTransform (engine API), headless hierarchy and spaces.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] Vector3 localPos;
        [NonSerialized] Quaternion localRot = Quaternion.identity;
        [NonSerialized] Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        /// <summary>
        /// Multiplies scales per axis and ignores parent rotation; Unity derives it from the world
        /// matrix, so the two differ under a rotated parent with non-uniform scale.
        /// </summary>
        public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
            v = Quaternion.Inverse(localRot) * (v - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        /// <summary>
        /// Internal in this stub, while Unity's Transform.root is public.
        /// </summary>
        internal Transform root { get { return parentT == null ? this : parentT.root; } }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            if (parentT != null) parentT.children.Remove(this);
            else Engine.roots.Remove(this);
            parentT = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            else if (!go.template)
            {
                Engine.roots.Add(this);
            }
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (p != null && !p.go.template) go.sceneRef = p.root.go.sceneRef;
            if (go.InWorld) Engine.RefreshActivation(go);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (var c in t.children)
                {
                    if (c.go.name == part && !c.destroyed) { found = c; break; }
                }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            var list = Siblings();
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        List<Transform> Siblings() { return parentT != null ? parentT.children : Engine.roots; }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, worldUp);
        }

        internal void Walk(bool includeInactive, Action<Transform> visit)
        {
            if (destroyed) return;
            if (!includeInactive && !go.activeInHierarchy) return;
            visit(this);
            foreach (var c in children.ToArray()) c.Walk(includeInactive, visit);
        }

        internal T GetComponentInChildren<T>(bool includeInactive)
        {
            T result = default(T);
            bool found = false;
            Walk(includeInactive, t =>
            {
                if (found) return;
                var c = t.go.GetComponent(typeof(T));
                if (c != null) { result = (T)(object)c; found = true; }
            });
            return result;
        }

        internal T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Walk(includeInactive, t => list.AddRange(t.go.GetComponents<T>()));
            return list.ToArray();
        }

        internal T GetComponentInParent<T>()
        {
            for (var t = this; t != null; t = t.parentT)
            {
                var c = t.go.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        internal void CopyLocal(Transform from)
        {
            localPos = from.localPos; localRot = from.localRot; localScl = from.localScl;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// A plain field here with no anchors or layout; Unity's sizeDelta is a property derived
        /// from the anchors and the rect.
        /// </summary>
        public Vector2 sizeDelta;
    }
}
