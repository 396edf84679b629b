// Stand-in for Unity's prefab assets and Instantiate (engine internals), headless: prefabs are plain JSON files
// (a tree of objects with components and their serialized values); clones copy the serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Loads prefab templates from JSON files under Resources.Root, caching each path, and clones
    /// template or live trees for Instantiate. CloneNode copies the hierarchy and its components,
    /// then CopyFields copies serialized fields, remapping references inside the tree to their
    /// copies, and Engine.Spawn brings the clone into the world. A template's members are set only
    /// after its whole tree is built, so references in the JSON can name any of its objects.
    /// </summary>
    internal static class Prefabs
    {
        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var clone = CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            if (parent != null)
            {
                clone.transform.parentT = parent;
                parent.children.Add(clone.transform);
            }
            else
            {
                clone.transform.localPosition = src.transform.position;
                clone.transform.localRotation = src.transform.rotation;
            }
            Engine.Spawn(clone);
            return (Object)map[original];
        }

        // Copies a tree as a template (outside the world); the caller spawns it.
        internal static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var pairs = new List<(Component, Component)>();
            var root = CloneNode(src, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            return root;
        }

        static GameObject CloneNode(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, true, src.transform is RectTransform);
            go.activeSelfFlag = src.activeSelfFlag;
            go.tag = src.tag;
            go.transform.CopyLocal(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            pairs.Add((src.transform, go.transform));
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.transform.children)
            {
                if (child.destroyed) continue;
                var cc = CloneNode(child.go, map, pairs);
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static bool IsStub(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(Members))
                {
                    if (f.IsNotSerialized || f.IsLiteral) continue;
                    if (!IsStub(t) && !((f.IsPublic && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), true))) continue;
                    if (CloneValue(f.GetValue(from), f.FieldType, map, IsStub(t), out var v)) f.SetValue(to, v);
                }
            }
        }

        static bool CloneValue(object value, Type type, Dictionary<object, object> map, bool stub, out object result)
        {
            result = value;
            if (value == null) return true;
            if (value is Delegate) return false;
            // Unlike Unity, whose clones keep an event's persistent listeners, a UnityEvent field
            // here gets a freshly constructed event of the same type.
            if (value is Events.UnityEventBase) { result = Activator.CreateInstance(value.GetType(), true); return true; }
            if (value is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
            var vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || value is string || vt.IsValueType) return true;
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(vt.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    CloneValue(arr.GetValue(i), vt.GetElementType(), map, stub, out var e);
                    copy.SetValue(e, i);
                }
                result = copy;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt);
                foreach (var item in (IList)value)
                {
                    CloneValue(item, vt.GetGenericArguments()[0], map, stub, out var e);
                    list.Add(e);
                }
                result = list;
                return true;
            }
            if (stub) return true;
            if (vt.IsDefined(typeof(SerializableAttribute), false))
            {
                result = Activator.CreateInstance(vt, true);
                CopyFields(value, result, map);
                return true;
            }
            return false;
        }

        internal static GameObject LoadTemplate(string path)
        {
            if (templates.TryGetValue(path, out var cached)) return cached;
            string file = Path.Combine(Resources.Root, path + ".prefab");
            GameObject root = null;
            if (File.Exists(file))
            {
                using (var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
                {
                    var pending = new List<(object, JsonElement)>();
                    root = Build(doc.RootElement, pending);
                    foreach (var (target, values) in pending) SetMembers(target, values, root, path);
                }
            }
            templates[path] = root;
            return root;
        }

        static GameObject Build(JsonElement node, List<(object, JsonElement)> pending)
        {
            GameObject go;
            // A node with "prefab" starts from a copy of that template, or from an empty object
            // named after it when no such file exists, and its own keys then override it;
            // components already present are reused, not added twice.
            if (node.TryGetProperty("prefab", out var nested))
            {
                var baseTemplate = LoadTemplate(nested.GetString());
                go = baseTemplate != null ? CloneTree(baseTemplate, new Dictionary<object, object>()) : new GameObject(nested.GetString(), true, false);
            }
            else
            {
                bool rect = node.TryGetProperty("rect", out var r) && r.GetBoolean();
                go = new GameObject("GameObject", true, rect);
            }
            if (node.TryGetProperty("name", out var n)) go.name = n.GetString();
            if (node.TryGetProperty("active", out var a)) go.activeSelfFlag = a.GetBoolean();
            if (node.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            if (node.TryGetProperty("position", out var p)) go.transform.localPosition = (Vector3)Convert(p, typeof(Vector3), null, null);
            if (node.TryGetProperty("rotation", out var rot)) go.transform.localRotation = (Quaternion)Convert(rot, typeof(Quaternion), null, null);
            if (node.TryGetProperty("scale", out var s)) go.transform.localScale = (Vector3)Convert(s, typeof(Vector3), null, null);
            if (node.TryGetProperty("components", out var comps))
            {
                foreach (var c in comps.EnumerateArray())
                {
                    var type = FindType(c.GetProperty("type").GetString());
                    if (type == null)
                    {
                        Debug.LogError("prefab: no component type " + c.GetProperty("type").GetString());
                        continue;
                    }
                    object target;
                    if (typeof(Transform).IsAssignableFrom(type)) target = go.transform;
                    else target = go.GetComponent(type) ?? go.AddComponent(type);
                    pending.Add((target, c));
                }
            }
            if (node.TryGetProperty("children", out var children))
            {
                foreach (var c in children.EnumerateArray())
                {
                    var child = Build(c, pending);
                    child.transform.parentT = go.transform;
                    go.transform.children.Add(child.transform);
                }
            }
            return go;
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var name0 = asm.GetName().Name;
                if (name0.StartsWith("System") || name0.StartsWith("Microsoft")) continue;
                foreach (var x in SafeTypes(asm))
                {
                    if ((x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
                }
                if (t != null) break;
            }
            types[name] = t;
            return t;
        }

        static Type[] SafeTypes(Assembly asm)
        {
            try { return asm.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return Array.FindAll(e.Types, x => x != null); }
        }

        static void SetMembers(object target, JsonElement values, GameObject root, string prefab)
        {
            foreach (var prop in values.EnumerateObject())
            {
                if (prop.Name == "type") continue;
                // "$name" sets a member whose name is taken by a key of the format (a field called "type").
                string member = prop.Name.StartsWith("$") ? prop.Name.Substring(1) : prop.Name;
                if (!SetMember(target, member, prop.Value, root, prefab))
                {
                    Debug.LogError("prefab " + prefab + ": no member " + prop.Name + " on " + target.GetType().Name);
                }
            }
        }

        static bool SetMember(object target, string name, JsonElement value, GameObject root, string prefab)
        {
            for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                var f = t.GetField(name, Members);
                if (f != null)
                {
                    f.SetValue(target, Convert(value, f.FieldType, root, prefab));
                    return true;
                }
                var p = t.GetProperty(name, Members);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Convert(value, p.PropertyType, root, prefab));
                    return true;
                }
            }
            return false;
        }

        static float F(JsonElement e, int i) { return e.GetArrayLength() > i ? e[i].GetSingle() : 0f; }

        static object Convert(JsonElement v, Type t, GameObject root, string prefab)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
            if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            if (t == typeof(Vector3)) return new Vector3(F(v, 0), F(v, 1), F(v, 2));
            if (t == typeof(Vector2)) return new Vector2(F(v, 0), F(v, 1));
            if (t == typeof(Vector4)) return new Vector4(F(v, 0), F(v, 1), F(v, 2), F(v, 3));
            // Four numbers are read as x, y, z, w, and three as Euler angles; missing numbers in
            // any vector count as 0, and a colour without a fourth number gets alpha 1.
            if (t == typeof(Quaternion)) return v.GetArrayLength() == 4 ? new Quaternion(F(v, 0), F(v, 1), F(v, 2), F(v, 3)) : Quaternion.Euler(F(v, 0), F(v, 1), F(v, 2));
            if (t == typeof(Color)) return new Color(F(v, 0), F(v, 1), F(v, 2), v.GetArrayLength() > 3 ? F(v, 3) : 1f);
            if (t.IsArray)
            {
                var arr = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                int i = 0;
                foreach (var e in v.EnumerateArray()) arr.SetValue(Convert(e, t.GetElementType(), root, prefab), i++);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var e in v.EnumerateArray()) list.Add(Convert(e, t.GetGenericArguments()[0], root, prefab));
                return list;
            }
            if ((t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) && v.ValueKind == JsonValueKind.String)
            {
                string path = v.GetString();
                // '@' names another prefab template, an empty string means this prefab's root, and
                // any other string is a path under the root. For example, "Panel/Ok" finds Ok
                // under the child Panel; for a component type, the first matching component on
                // that object is returned.
                GameObject go = path.StartsWith("@") ? LoadTemplate(path.Substring(1)) : path.Length == 0 ? root : root.transform.Find(path)?.gameObject;
                if (go == null)
                {
                    Debug.LogError("prefab " + prefab + ": no object at " + path);
                    return null;
                }
                if (t == typeof(GameObject)) return go;
                if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
                var c = go.GetComponent(t);
                if (c == null) Debug.LogError("prefab " + prefab + ": no " + t.Name + " at " + path);
                return c;
            }
            var obj = Activator.CreateInstance(t, true);
            // Any other type is made fresh: a string only names it when it is an engine Object,
            // and a JSON object sets its members by name.
            if (v.ValueKind == JsonValueKind.String && obj is Object named) named.name = v.GetString();
            else if (v.ValueKind == JsonValueKind.Object) SetMembers(obj, v, root, prefab);
            return obj;
        }
    }
}
