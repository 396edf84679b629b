// Stand-in for Unity's UnityEngine.Resources and TextAsset (engine API): files under the output's Resources/ folder.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset(string text) { content = text; }

        public string text { get { return content; } }
        public override string ToString() { return content; }
    }

    public static class Resources
    {
        internal static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (var ext in new[] { ".txt", ".json", ".bytes" })
                {
                    string file = Path.Combine(Root, path + ext);
                    // A .bytes file is read as text here, while Unity's TextAsset also exposes the
                    // raw bytes, which this stub has no member for.
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
                if (type == typeof(TextAsset)) return null;
            }
            var go = Prefabs.LoadTemplate(path);
            if (go == null) return null;
            if (type == typeof(GameObject) || type == typeof(Object)) return go;
            return go.GetComponent(type);
        }
    }
}
