// Stand-in for Unity's player loop (engine internals), headless: the world's objects, the message lifecycle, destruction.
using System;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds every registered component and the root transforms, and sends Unity's messages by
    /// reflection. Spawn and RefreshActivation send Awake, OnEnable and OnDisable as objects become
    /// active or inactive. The host's frame runs RunStarts and RunUpdates over a snapshot of live
    /// components. DestroyNow sends OnDisable and OnDestroy and flags objects, which FlushDestroyed
    /// later drops from the list.
    /// </summary>
    internal static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<Component> all = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal static void Register(Component c)
        {
            all.Add(c);
            if (c is Transform t && t.parentT == null && !roots.Contains(t)) roots.Add(t);
        }

        // Brings a tree built as a template into the world, then wakes what is active.
        internal static void Spawn(GameObject root)
        {
            root.transform.Walk(true, t =>
            {
                t.go.template = false;
                t.go.wasActive = false;
                if (t.parentT == null) t.go.sceneRef = SceneManager.SceneForNewObject();
                else t.go.sceneRef = t.parentT.go.sceneRef;
                foreach (var c in t.go.components) Register(c);
            });
            RefreshActivation(root);
        }

        internal static void RefreshActivation(GameObject go)
        {
            go.transform.Walk(true, t =>
            {
                var g = t.go;
                bool now = g.activeInHierarchy;
                if (now == g.wasActive) return;
                g.wasActive = now;
                foreach (var c in g.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (now) Wake(c);
                    else if (c.enableCalled)
                    {
                        c.enableCalled = false;
                        Call(c, "OnDisable");
                    }
                }
            });
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c.IsEnabled && !c.enableCalled && !c.destroyed && c.go.activeInHierarchy)
            {
                c.enableCalled = true;
                Call(c, "OnEnable");
            }
        }

        internal static void EnableChanged(Behaviour b)
        {
            if (b.enabled && !b.enableCalled)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
            else if (!b.enabled && b.enableCalled)
            {
                b.enableCalled = false;
                Call(b, "OnDisable");
            }
        }

        static MethodInfo[] Lookup(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            found = null;
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                var list = new List<MethodInfo>();
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
                }
                if (list.Count > 0) { found = list.ToArray(); break; }
            }
            methods[(type, name)] = found;
            return found;
        }

        // Calls a message by name on a component, as Unity does; an exception is logged and the frame goes on.
        internal static bool Call(Component c, string name, object arg = null, bool sendMessage = false)
        {
            var found = Lookup(c.GetType(), name);
            if (found == null) return false;
            MethodInfo m = found[0];
            foreach (var x in found)
            {
                int n = x.GetParameters().Length;
                if ((arg != null && n == 1) || (arg == null && n == 0)) { m = x; break; }
            }
            object[] args = null;
            var ps = m.GetParameters();
            if (ps.Length == 1) args = new[] { ConvertArg(arg, ps[0].ParameterType) };
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                LogException(e);
            }
            return true;
        }

        static object ConvertArg(object arg, Type t)
        {
            if (arg == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(arg)) return arg;
            if (arg is AnimationEvent e)
            {
                if (t == typeof(string)) return e.stringParameter;
                if (t == typeof(float)) return e.floatParameter;
                if (t == typeof(int)) return e.intParameter;
                return t.IsInstanceOfType(e.objectReferenceParameter) ? e.objectReferenceParameter : null;
            }
            try
            {
                if (t.IsEnum) return arg is string s ? Enum.Parse(t, s) : Enum.ToObject(t, arg);
                return Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
        }

        /// <summary>
        /// Unlike Unity, which logs the whole stack trace with an exception, this logs one line:
        /// the type, the message and only the first stack line that names a place in the code.
        /// </summary>
        internal static void LogException(Exception e)
        {
            string where = "";
            foreach (var line in (e.StackTrace ?? "").Split('\n'))
            {
                if (line.Contains(" in ") || line.Contains(" at "))
                {
                    where = line.Trim();
                    break;
                }
            }
            Debug.LogError(e.GetType().Name + ": " + e.Message + " " + where);
        }

        internal static List<T> FindAll<T>() where T : Component
        {
            var list = new List<T>();
            foreach (var c in all)
            {
                if (!c.destroyed && c is T t && c.go.activeInHierarchy) list.Add(t);
            }
            return list;
        }

        internal static List<Component> Live()
        {
            var list = new List<Component>(all.Count);
            foreach (var c in all) if (!c.destroyed) list.Add(c);
            return list;
        }

        internal static void Broadcast(string message, object arg = null)
        {
            foreach (var c in Live())
            {
                if (!c.destroyed && c.go.activeInHierarchy && c.IsEnabled && c.awoken) Call(c, message, arg);
            }
        }

        internal static void RunStarts()
        {
            foreach (var c in Live())
            {
                if (!c.destroyed && c.awoken && !c.started && c.IsEnabled && c.go.activeInHierarchy)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
        }

        internal static void RunUpdates(string message)
        {
            foreach (var c in Live())
            {
                if (!c.destroyed && c.started && c.IsEnabled && c.go.activeInHierarchy) Call(c, message);
            }
        }

        internal static void FlushDestroyed()
        {
            all.RemoveAll(c => c.destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is Transform tr) obj = tr.go;
            if (obj is GameObject go)
            {
                if (go.InWorld && go.activeInHierarchy)
                {
                    go.activeSelfFlag = false;
                    RefreshActivation(go);
                }
                go.transform.Walk(true, t =>
                {
                    foreach (var c in t.go.components.ToArray())
                    {
                        if (c.awoken && !(c is Transform)) Call(c, "OnDestroy");
                        c.destroyed = true;
                    }
                });
                go.transform.Walk(true, t => t.go.destroyed = true);
                var parent = go.transform.parentT;
                if (parent != null) parent.children.Remove(go.transform);
                else roots.Remove(go.transform);
                go.transform.destroyed = true;
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c.enableCalled)
                {
                    c.enableCalled = false;
                    Call(c, "OnDisable");
                }
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // Finds an object by a '/' path: the first name is a root's name or any object's name (active ones first).
        internal static GameObject FindPath(string path, bool includeInactive)
        {
            var parts = path.Trim('/').Split(new[] { '/' }, 2);
            var candidates = new List<GameObject>();
            foreach (var r in roots) if (r.go.name == parts[0] && !r.go.destroyed) candidates.Add(r.go);
            foreach (var c in all) if (c is Transform t && !t.destroyed && t.go.name == parts[0] && !candidates.Contains(t.go)) candidates.Add(t.go);
            candidates.Sort((a, b) => b.activeInHierarchy.CompareTo(a.activeInHierarchy));
            foreach (var g in candidates)
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (parts.Length == 1) return g;
                var found = g.transform.Find(parts[1]);
                if (found != null && (includeInactive || found.go.activeInHierarchy)) return found.go;
            }
            return null;
        }
    }
}
