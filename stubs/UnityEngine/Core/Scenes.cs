// Stand-in for Unity's UnityEngine.SceneManagement and AsyncOperation (engine API), headless: scenes are named
// groups of objects; what a scene holds is added by the program on sceneLoaded (no scene files).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal Action finish;
        [NonSerialized] Action<AsyncOperation> onCompleted;
        float progressValue;
        bool done;

        public float progress { get { return progressValue; } }
        public bool isDone { get { return done; } }

        public event Action<AsyncOperation> completed
        {
            add { if (done) value(this); else onCompleted += value; }
            remove { onCompleted -= value; }
        }

        // Advances one frame: the progress rises over a few frames to 1, then the operation completes.
        internal bool Tick()
        {
            // Progress climbs in fixed quarter steps, so every operation completes on its fourth
            // Tick whatever the work; Unity reports real loading progress.
            progressValue = Mathf.Min(1f, progressValue + 0.25f);
            if (progressValue < 1f) return false;
            finish?.Invoke();
            done = true;
            onCompleted?.Invoke(this);
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;

        public string name { get { return SceneManager.Data(handle)?.name; } }
        public bool isLoaded { get { return SceneManager.Data(handle)?.loaded ?? false; } }
        public override string ToString() { return name; }
    }

    public static class SceneManager
    {
        internal class SceneData { public string name; public bool loaded; public int handle; }

        static readonly List<SceneData> scenes = new List<SceneData>();
        static readonly SceneData keep = new SceneData { name = "DontDestroyOnLoad", loaded = true, handle = -1 };
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static SceneData active;
        static SceneData creating;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static SceneData Data(int handle)
        {
            if (handle == -1) return keep;
            return scenes.Find(s => s.handle == handle);
        }

        static SceneData Active()
        {
            if (active == null)
            {
                active = new SceneData { name = "Boot", loaded = true, handle = NextHandle() };
                scenes.Add(active);
            }
            return active;
        }

        internal static Scene SceneForNewObject() { return new Scene { handle = (creating ?? Active()).handle }; }

        public static int sceneCount { get { Active(); return scenes.Count; } }
        public static Scene GetSceneAt(int index) { Active(); return new Scene { handle = scenes[index].handle }; }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go = go.transform.root.gameObject;
            go.transform.Walk(true, t => t.go.sceneRef = new Scene { handle = -1 });
        }

        // The scene is listed (not yet loaded) as soon as its load starts, as in Unity.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            Active();
            var data = new SceneData { name = sceneName, loaded = false, handle = NextHandle() };
            scenes.Add(data);
            var op = new AsyncOperation();
            // Objects created by sceneLoaded handlers go into the loaded scene here even on an
            // Additive load, while Unity puts new objects in the active scene, which an Additive
            // load leaves unchanged.
            op.finish = () =>
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var r in Engine.roots.ToArray())
                    {
                        if (r.go.sceneRef.handle != -1) Engine.DestroyNow(r.go);
                    }
                    scenes.RemoveAll(x => x != data && x.loaded);
                    active = data;
                }
                data.loaded = true;
                var previous = creating;
                creating = data;
                try
                {
                    sceneLoaded?.Invoke(new Scene { handle = data.handle }, mode);
                }
                finally
                {
                    creating = previous;
                }
            };
            operations.Add(op);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var op = new AsyncOperation();
            // Unloading the active scene leaves it recorded as active here; Unity makes another
            // loaded scene active instead.
            op.finish = () =>
            {
                foreach (var r in Engine.roots.ToArray())
                {
                    if (r.go.sceneRef.handle == scene.handle) Engine.DestroyNow(r.go);
                }
                scenes.RemoveAll(s => s.handle == scene.handle);
            };
            operations.Add(op);
            return op;
        }

        static int nextHandle = 1;
        static int NextHandle() { return nextHandle++; }

        // Called by the host once a frame.
        internal static void Tick()
        {
            foreach (var op in operations.ToArray())
            {
                if (op.Tick()) operations.Remove(op);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
