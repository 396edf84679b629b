// Stand-in for Unity's UnityEngine.GameObject (engine API), headless: components, activation, messages.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Owns a GameObject's component list, with its Transform first, and its activity flag; a
    /// template object stays outside the world, so adding components to it or activating it sends
    /// no messages until Engine.Spawn brings it in.
    /// </summary>
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfFlag = true;
        [NonSerialized] internal bool template;
        [NonSerialized] internal Scene sceneRef;
        [NonSerialized] internal bool wasActive;
        [NonSerialized] Transform trans;

        /// <summary>
        /// A plain field: any string can be stored here, while Unity's tag setter throws for a tag
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, false, false) { }

        internal GameObject(string name, bool isTemplate, bool rect)
        {
            this.name = name;
            template = isTemplate;
            trans = rect ? new RectTransform() : new Transform();
            trans.go = this;
            components.Add(trans);
            if (!template)
            {
                sceneRef = SceneManager.SceneForNewObject();
                wasActive = true;
                Engine.Register(trans);
            }
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return trans; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfFlag && (trans.parentT == null || trans.parentT.go.activeInHierarchy); }
        }
        internal bool InWorld { get { return !template && !destroyed; } }

        /// <summary>
        /// An undefined tag just gives false here, unlike Unity, which also logs an error for it.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            if (InWorld) Engine.RefreshActivation(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (r != null && GetComponent(r) == null) AddComponent(r);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (InWorld)
            {
                Engine.Register(c);
                if (activeInHierarchy) Engine.Wake(c);
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
            {
                if (!c.destroyed && c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return trans.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return trans.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return trans.GetComponentsInChildren<T>(false); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in components.ToArray())
            {
                if (!c.destroyed && Engine.Call(c, methodName, value, true)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
            }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
