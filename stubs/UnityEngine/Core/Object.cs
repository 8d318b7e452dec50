// Stand-in for UnityEngine's Object and ScriptableObject (engine, not rebuilt): instance ids, names,
// the engine's null semantics (a destroyed object, or a component made with `new`, compares equal to
// null), Instantiate (a copy made the way the engine's serializer copies), Destroy, DontDestroyOnLoad
// and FindObjectOfType(s).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int m_Id = ++nextId;
        internal bool m_Destroyed;
        internal bool m_NoNative;
        string m_Name = "";

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string v) => m_Name = v ?? "";

        public int GetInstanceID() => m_Id;
        public override int GetHashCode() => m_Id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed || o.m_NoNative;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        // ---- Instantiate ----
        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, true, position, rotation);

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (obj is Transform) { Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead."); return; }
            Life.ScheduleDestroy(obj, Time.time + Math.Max(0f, t));
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, while Unity refuses to destroy an asset
        /// and logs an error unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            if (obj is Transform) { Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead."); return; }
            Life.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.m_Scene = SceneManagement.SceneManager.DontDestroyScene;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object => (T)Life.FindFirst(typeof(T), false);
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => (T)Life.FindFirst(typeof(T), includeInactive);
        public static Object FindObjectOfType(Type type) => Life.FindFirst(type, false);
        public static Object FindObjectOfType(Type type, bool includeInactive) => Life.FindFirst(type, includeInactive);
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var l = new List<T>();
            foreach (Object o in Life.FindAll(typeof(T), includeInactive)) l.Add((T)o);
            return l.ToArray();
        }
        public static Object[] FindObjectsOfType(Type type) => Life.FindAll(type, false).ToArray();
        public static Object[] FindObjectsOfType(Type type, bool includeInactive) => Life.FindAll(type, includeInactive).ToArray();

        internal Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.m_Id = ++nextId; o.m_Destroyed = false; o.m_NoNative = false; return o; }
    }

    public class ScriptableObject : Object
    {
        internal static readonly List<ScriptableObject> Live = new List<ScriptableObject>();

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            var so = (ScriptableObject)Life.NewInstance(type);
            Register(so);
            return so;
        }
        internal static void Register(ScriptableObject so)
        {
            Live.Add(so);
            Messages.Send(so, "Awake");
            Messages.Send(so, "OnEnable");
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
