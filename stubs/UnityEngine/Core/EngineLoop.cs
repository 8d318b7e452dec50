// Stand-in for UnityEngine's player loop and Time (engine, not rebuilt). EngineLoop.Step runs one
// frame the way the engine orders it: Start, FixedUpdate with the triggers' OnTriggerStay, Update,
// Invoke timers and coroutines, LateUpdate, OnGUI per input event, end-of-frame coroutines, destroys
// and scene loads. "Life" keeps every object and sends Awake/OnEnable/OnDisable/OnDestroy as the
// engine does.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static double t, unscaledT, fixedT;
        internal static bool inFixed;
        static float delta, fixedDelta = 0.02f, scale = 1f;

        public static float time => (float)(inFixed ? fixedT : t);
        public static double timeAsDouble => inFixed ? fixedT : t;
        public static float deltaTime => inFixed ? fixedDelta : delta;
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime => (float)unscaledT;
        /// <summary>
        /// This returns the simulated unscaled time, which grows only by FrameSeconds per Step,
        /// unlike Unity, which reads the real time since startup.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledT;
        public static float fixedDeltaTime { get => fixedDelta; set => fixedDelta = Math.Max(0.0001f, value); }
        public static float fixedTime => (float)fixedT;
        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
        /// <summary>
        /// In this stub, this returns the raw deltaTime of the current frame, unlike Unity, which
        /// smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => delta;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; internal set; }
        internal static double levelLoadT;
        public static float timeSinceLevelLoad => (float)(t - levelLoadT);

        internal static void Advance(float frameSeconds)
        {
            frameCount++;
            unscaledDeltaTime = frameSeconds;
            unscaledT += frameSeconds;
            // In this stub, deltaTime is not capped at maximumDeltaTime, unlike Unity, which
            // clamps each frame's deltaTime to it. Here maximumDeltaTime only limits how far fixed
            // time may lag behind in Step.
            delta = frameSeconds * scale;
            t += delta;
        }
        internal static void Reset()
        {
            t = unscaledT = fixedT = levelLoadT = 0; inFixed = false;
            delta = 0f; fixedDelta = 0.02f; scale = 1f; unscaledDeltaTime = 0f; frameCount = 0;
            maximumDeltaTime = 0.3333333f;
        }
    }

    public static class EngineLoop
    {
        public static float FrameSeconds { get; set; } = 1f / 60f;
        public static bool QuitRequested { get; set; }
        public static int ExceptionCount { get; private set; }
        public static Exception LastException { get; private set; }
        static bool quitSent;

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            // In this stub, each frame lasts exactly FrameSeconds, so every time value is
            // deterministic, unlike Unity, which measures the real length of each frame.
            Time.Advance(FrameSeconds);
            Life.RunStarts();

            double maxLag = Time.maximumDeltaTime;
            if (Time.t - Time.fixedT > maxLag) Time.fixedT = Time.t - maxLag;
            while (Time.fixedT + Time.fixedDeltaTime <= Time.t + 1e-9)
            {
                Time.fixedT += Time.fixedDeltaTime;
                Time.inFixed = true;
                try
                {
                    Life.Broadcast(m => m.FixedUpdate, true);
                    Physics.SendTriggerStays();
                    Coroutines.Resume(Coroutine.Wait.Fixed);
                }
                finally { Time.inFixed = false; }
            }

            Life.RunStarts();
            Life.Broadcast(m => m.Update, true);
            Coroutines.RunInvokes();
            Coroutines.Resume(Coroutine.Wait.Frame);
            Life.Broadcast(m => m.LateUpdate, true);

            // In this stub, OnGUI runs once per queued input event, so a frame without events
            // calls no OnGUI, unlike Unity, which also sends Layout and Repaint events every
            // frame.
            List<Event> events = Event.TakePending();
            if (events != null)
                foreach (Event e in events) { Event.current = e; Life.Broadcast(m => m.OnGUI, false); }
            Event.current = null;

            Coroutines.Resume(Coroutine.Wait.EndOfFrame);
            Life.RunDueDestroys();
            SceneManager.ProcessQueue();
            Life.Compact();
            if (QuitRequested && !quitSent) { quitSent = true; Life.Broadcast(m => m.OnApplicationQuit, false); }
            Input.EndFrame();
        }

        // Destroys every object (also the DontDestroyOnLoad ones) and clears scenes, time and registries.
        public static void Reset()
        {
            Life.DestroyAll();
            Coroutines.Clear();
            Physics.ResetTriggers();
            SceneManager.ResetAll();
            Resources.Clear();
            ScriptableObject.Live.Clear();
            SceneFill.ResetCaches();
            PlayerPrefs.Unload();
            Time.Reset();
            FrameSeconds = 1f / 60f;
            QuitRequested = false; quitSent = false;
            Application.StandInSetFocus(true);
            Input.Reset(); Screen.Reset();
            ExceptionCount = 0; LastException = null;
        }

        // Logs an exception of a script the way the engine's console shows it; the loop goes on.
        public static void Report(Exception e)
        {
            if (e is System.Reflection.TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
            ExceptionCount++;
            LastException = e;
            Debug.LogException(e);
        }
    }

    internal static class Life
    {
        internal static readonly List<GameObject> AllGameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> Colliders = new List<Collider>();
        static readonly List<(Object obj, double time)> destroyQueue = new List<(Object, double)>();
        static List<Component> batch;           // components waiting for the end of a build
        static bool dirty;

        internal static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }

        internal static Component NewComponent(Type t)
        {
            var c = (Component)NewInstance(t);
            c.m_NoNative = false;
            return c;
        }

        // ---- batches: Awake/OnEnable wait until the batch ends (scene builds, Instantiate, SceneFill) ----
        internal static bool BeginBatch()
        {
            if (batch != null) return false;
            batch = new List<Component>();
            return true;
        }
        internal static bool InBatch => batch != null;
        internal static void EndBatch(bool opened, Action afterFill = null)
        {
            if (!opened) return;
            List<Component> list = batch;
            try
            {
                for (int i = 0; i < list.Count; i++)
                    if (list[i].m_Pending == 1 && !list[i].m_Destroyed) SceneFill.FillInternal(list[i]);
            }
            finally { batch = null; afterFill?.Invoke(); }
            foreach (Component c in list) c.m_Pending = 0;
            foreach (Component c in list) Wake(c);
        }

        static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.m_Destroyed || c.m_Pending != 0) return;
            GameObject go = c.m_GameObject;
            if (!go.m_ActiveH || go.IsAsset) return;
            if (!mb.m_Awoken) { mb.m_Awoken = true; Messages.Call(mb, mb.Msgs.Awake); }
            if (mb.m_Enabled && !mb.m_InLoop && go.m_ActiveH && !mb.m_Destroyed)
            {
                mb.m_InLoop = true;
                Messages.Call(mb, mb.Msgs.OnEnable);
            }
        }

        static void Sleep(Component c)
        {
            if (!(c is MonoBehaviour mb) || !mb.m_InLoop) return;
            mb.m_InLoop = false;
            Messages.Call(mb, mb.Msgs.OnDisable);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(go, type);
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && go.GetComponent(req) == null && !req.IsAbstract) go.AddComponent(req);
            if (InBatch) return Attach(go, type, 1);
            Component c = Attach(go, type, 0);
            Wake(c);
            return c;
        }

        internal static Component Attach(GameObject go, Type type, byte pending)
        {
            Component c = NewComponent(type);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb) Behaviours.Add(mb);
            if (c is Collider col) Colliders.Add(col);
            c.m_Pending = pending;
            batch?.Add(c);
            return c;
        }

        static Transform ReplaceTransform(GameObject go, Type type)
        {
            Transform old = go.m_Transform;
            if (type.IsInstanceOfType(old)) return old;
            var t = (Transform)NewComponent(type);
            t.m_GameObject = go;
            t.m_LocalPosition = old.m_LocalPosition; t.m_LocalRotation = old.m_LocalRotation; t.m_LocalScale = old.m_LocalScale;
            t.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = t;
            t.m_Children.AddRange(old.m_Children);
            foreach (Transform ch in t.m_Children) ch.m_Parent = t;
            old.m_Children.Clear();
            go.m_Components[go.m_Components.IndexOf(old)] = t;
            go.m_Transform = t;
            old.m_Destroyed = true;
            return t;
        }

        // ---- activation ----
        internal static void RefreshActive(GameObject go)
        {
            Transform p = go.m_Transform.m_Parent;
            bool now = go.m_ActiveSelf && (p == null ? !go.m_Asset : p.gameObject.m_ActiveH);
            if (now == go.m_ActiveH) return;
            var changed = new List<GameObject>();
            SetFlags(go, now, changed);
            foreach (GameObject g in changed)
            {
                if (g.m_Destroyed || g.IsAsset || g.m_ActiveH != now) continue;
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (g.m_ActiveH != now) break;
                    if (c.m_Destroyed || c.m_Pending != 0 || !ReferenceEquals(c.m_GameObject, g)) continue;
                    if (now) Wake(c);
                    else { Sleep(c); if (c is MonoBehaviour mb) Coroutines.StopOwner(mb); }
                }
            }
        }

        static void SetFlags(GameObject go, bool parentActive, List<GameObject> changed)
        {
            bool now = go.m_ActiveSelf && parentActive;
            if (now == go.m_ActiveH) return;
            go.m_ActiveH = now;
            changed.Add(go);
            foreach (Transform ch in go.m_Transform.m_Children) SetFlags(ch.gameObject, now, changed);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_Destroyed || b.m_Pending != 0 || b.m_GameObject == null || !b.m_GameObject.m_ActiveH || b.m_GameObject.IsAsset) return;
            if (b.m_Enabled) Wake(b); else Sleep(b);
        }

        // ---- loop ----
        internal static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (mb.m_Started || !mb.m_InLoop || mb.m_Destroyed) continue;
                mb.m_Started = true;
                var start = mb.Msgs.Start;
                if (start == null) continue;
                object r = Messages.Call(mb, start);
                if (r is System.Collections.IEnumerator e && mb.m_InLoop) Coroutines.Start(mb, e, "Start");
            }
        }

        internal static void Broadcast(Func<TypeMessages, System.Reflection.MethodInfo> pick, bool needStarted)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (!mb.m_InLoop || mb.m_Destroyed || (needStarted && !mb.m_Started)) continue;
                var m = pick(mb.Msgs);
                if (m != null) Messages.Call(mb, m);
            }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, double time) => destroyQueue.Add((obj, time));

        internal static void RunDueDestroys()
        {
            if (destroyQueue.Count == 0) return;
            var due = new List<Object>();
            for (int i = 0; i < destroyQueue.Count; i++)
                if (destroyQueue[i].time <= Time.timeAsDouble + 1e-9) { due.Add(destroyQueue[i].obj); destroyQueue.RemoveAt(i); i--; }
            foreach (Object o in due) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    var all = new List<GameObject>();
                    Subtree(go, all);
                    foreach (GameObject g in all) foreach (Component c in g.m_Components.ToArray()) if (!g.IsAsset) Sleep(c);
                    foreach (GameObject g in all) foreach (Component c in g.m_Components.ToArray()) EndComponent(c);
                    Transform p = go.m_Transform.m_Parent;
                    if (p != null) p.m_Children.Remove(go.m_Transform);
                    foreach (GameObject g in all) { g.m_Destroyed = true; g.m_ActiveH = false; }
                    dirty = true;
                    break;
                case Component c:
                    // In this stub, destroying a Transform is ignored without any message, unlike
                    // Unity, which logs an error and keeps the component.
                    if (c is Transform) return;
                    Sleep(c);
                    EndComponent(c);
                    c.m_GameObject.m_Components.Remove(c);
                    break;
                case ScriptableObject so:
                    Messages.Send(so, "OnDisable");
                    Messages.Send(so, "OnDestroy");
                    so.m_Destroyed = true;
                    ScriptableObject.Live.Remove(so);
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }

        static void EndComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopOwner(mb);
                Coroutines.CancelOwner(mb);
                if (mb.m_Awoken) Messages.Call(mb, mb.Msgs.OnDestroy);
            }
            c.m_Destroyed = true;
            dirty = true;
        }

        static void Subtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform ch in go.m_Transform.m_Children) Subtree(ch.gameObject, into);
        }

        internal static void Compact()
        {
            if (!dirty) return;
            dirty = false;
            AllGameObjects.RemoveAll(g => g.m_Destroyed);
            Behaviours.RemoveAll(b => b.m_Destroyed);
            Colliders.RemoveAll(b => b.m_Destroyed);
        }

        internal static void DestroyAll()
        {
            foreach (GameObject go in AllGameObjects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            AllGameObjects.Clear();
            Behaviours.Clear();
            Colliders.Clear();
            destroyQueue.Clear();
            batch = null;
            dirty = false;
        }

        // ---- find ----
        internal static Object FindFirst(Type type, bool includeInactive)
        {
            foreach (Object o in Enumerate(type, includeInactive)) return o;
            return null;
        }
        internal static List<Object> FindAll(Type type, bool includeInactive)
        {
            var l = new List<Object>();
            foreach (Object o in Enumerate(type, includeInactive)) l.Add(o);
            return l;
        }
        static IEnumerable<Object> Enumerate(Type type, bool includeInactive)
        {
            if (type == null) yield break;
            foreach (GameObject go in AllGameObjects.ToArray())
            {
                if (go.m_Destroyed || (!includeInactive && !go.m_ActiveH) || go.IsAsset) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
            if (type.IsAssignableFrom(typeof(ScriptableObject)) || typeof(ScriptableObject).IsAssignableFrom(type))
                foreach (ScriptableObject so in ScriptableObject.Live.ToArray())
                    if (!so.m_Destroyed && type.IsInstanceOfType(so)) yield return so;
        }

        // Every scene object of a scene root list, in creation order.
        internal static List<GameObject> Roots(SceneData scene)
        {
            var l = new List<GameObject>();
            foreach (GameObject go in AllGameObjects)
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_Asset && go.m_Scene == scene) l.Add(go);
            return l;
        }
    }
}
