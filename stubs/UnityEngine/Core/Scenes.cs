// Stand-in for UnityEngine.SceneManagement (engine, not rebuilt): Scene, SceneManager and
// LoadSceneMode. Scenes are not files here: the host registers a builder per build index
// (AddSceneBuilder) and a load runs it. A load asked for during a frame happens at its end; a Single
// load first destroys every object not kept by DontDestroyOnLoad. Objects created while a builder runs
// belong to its scene, are filled as the deserializer leaves them (SceneFill) and then get Awake and
// OnEnable in creation order.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        public int buildIndex;
        public string name;
        public bool loaded;
    }

    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal readonly SceneData d;
        internal Scene(SceneData d) { this.d = d; }
        public string name => d?.name;
        /// <summary>
        /// The path is built from the scene's name under a fixed Scenes folder, while in Unity it
        /// is the scene asset's project path, which begins with Assets/.
        /// </summary>
        public string path => d == null ? "" : "Scenes/" + d.name + ".unity";
        public int buildIndex => d?.buildIndex ?? -1;
        public bool isLoaded => d != null && d.loaded;
        public int handle => d == null ? 0 : d.GetHashCode();
        public bool IsValid() => d != null;
        public int rootCount => d == null ? 0 : Life.Roots(d).Count;
        public GameObject[] GetRootGameObjects() => d == null ? new GameObject[0] : Life.Roots(d).ToArray();
        public void GetRootGameObjects(List<GameObject> roots) { roots.Clear(); if (d != null) roots.AddRange(Life.Roots(d)); }
        public bool Equals(Scene o) => ReferenceEquals(d, o.d);
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => handle;
        public static bool operator ==(Scene a, Scene b) => a.Equals(b);
        public static bool operator !=(Scene a, Scene b) => !a.Equals(b);
    }

    public static class SceneManager
    {
        sealed class Builder { public int index; public string name; public Action build; }
        sealed class Request { public Builder b; public LoadSceneMode mode; public AsyncOperation op; public SceneData unload; }

        static readonly List<Builder> builders = new List<Builder>();
        static readonly List<SceneData> loaded = new List<SceneData>();
        static readonly List<Request> queue = new List<Request>();
        static SceneData active, loading;
        internal static readonly SceneData DontDestroyScene = new SceneData { buildIndex = -1, name = "DontDestroyOnLoad", loaded = true };

        public static void AddSceneBuilder(int buildIndex, string name, Action build)
        {
            builders.RemoveAll(b => b.index == buildIndex);
            builders.Add(new Builder { index = buildIndex, name = name ?? "", build = build });
        }

        internal static SceneData SceneForNewObjects()
        {
            if (loading != null) return loading;
            if (active == null)
            {
                active = new SceneData { buildIndex = -1, name = "", loaded = true };
                loaded.Add(active);
            }
            return active;
        }

        public static int sceneCount => loaded.Count;
        public static int sceneCountInBuildSettings => builders.Count;
        public static Scene GetActiveScene() => new Scene(active ?? SceneForNewObjects());
        public static bool SetActiveScene(Scene scene)
        {
            if (scene.d == null || !scene.d.loaded || !loaded.Contains(scene.d)) return false;
            active = scene.d;
            return true;
        }
        public static Scene GetSceneAt(int index) => new Scene(loaded[index]);
        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(loaded.Find(s => s.buildIndex == buildIndex));
        public static Scene GetSceneByName(string name) => new Scene(loaded.Find(s => s.name == name));

        static Builder Find(int index) => builders.Find(b => b.index == index);
        static Builder Find(string name) => builders.Find(b => b.name == name || b.name.EndsWith("/" + name));
        static void NotInBuild(string what) => Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Enqueue(Find(sceneBuildIndex), mode, false, sceneBuildIndex.ToString());
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Enqueue(Find(sceneName), mode, false, sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => Enqueue(Find(sceneBuildIndex), mode, true, sceneBuildIndex.ToString());
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Enqueue(Find(sceneName), mode, true, sceneName);

        static AsyncOperation Enqueue(Builder b, LoadSceneMode mode, bool async, string what)
        {
            if (b == null) { NotInBuild(what); return null; }
            var r = new Request { b = b, mode = mode, op = async ? new AsyncOperation() : null };
            queue.Add(r);
            return r.op;
        }

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));
        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (scene.d == null || !loaded.Contains(scene.d) || loaded.Count < 2) return null;
            var r = new Request { unload = scene.d, op = new AsyncOperation() };
            queue.Add(r);
            return r.op;
        }

        // End of frame: runs the loads asked for. An async load reaches 0.9 on the next frame end and
        // finishes on a later one once allowSceneActivation is true.
        internal static void ProcessQueue()
        {
            for (int n = queue.Count; n > 0 && queue.Count > 0; n--)   // loads asked for during a load wait a frame
            {
                Request r = queue[0];
                if (r.op == null) { queue.RemoveAt(0); Load(r.b, r.mode); continue; }
                if (r.unload != null) { queue.RemoveAt(0); Unload(r.unload); Done(r.op); continue; }
                if (r.op.progress < 0.9f) { r.op.progress = 0.9f; r.op.m_Reached90Frame = Time.frameCount; return; }
                if (!r.op.allowSceneActivation || Time.frameCount <= r.op.m_Reached90Frame) return;
                queue.RemoveAt(0);
                Load(r.b, r.mode);
                Done(r.op);
                return;
            }
        }
        static void Done(AsyncOperation op) { op.progress = 1f; op.m_Done = true; }

        static void Unload(SceneData s)
        {
            s.loaded = false;
            foreach (GameObject go in Life.Roots(s)) Life.DestroyNow(go);
            loaded.Remove(s);
            if (active == s) active = loaded.Count > 0 ? loaded[0] : null;
        }

        static void Load(Builder b, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData s in loaded.ToArray()) Unload(s);
                loaded.Clear();
                active = null;
            }
            var sd = new SceneData { buildIndex = b.index, name = b.name };
            loaded.Add(sd);
            if (active == null) active = sd;
            if (mode == LoadSceneMode.Single) Time.levelLoadT = Time.t;
            loading = sd;
            bool opened = Life.BeginBatch();
            try
            {
                try { b.build?.Invoke(); }
                catch (Exception e) { EngineLoop.Report(e); }
            }
            finally
            {
                sd.loaded = true;
                if (opened) Life.EndBatch(true, () => loading = null);
                else loading = null;
            }
        }

        internal static void ResetAll()
        {
            builders.Clear(); loaded.Clear(); queue.Clear();
            active = null; loading = null;
        }
    }
}
