// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (engine, not rebuilt): the
// component's GameObject and Transform, GetComponent* forwarding, enabled with OnEnable/OnDisable,
// coroutines, Invoke timers, SendMessage, and the reflection that finds the engine's messages
// (Awake, Start, Update, ...) on a script, public or private, cached per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal byte m_Pending;   // 0 live, 1 waiting for the end of a build (filled), 2 waiting (not filled)

        public Component() { m_NoNative = true; }   // only the engine's own creation (AddComponent...) makes it live

        internal override string GetName() => m_GameObject != null ? m_GameObject.name : base.GetName();
        internal override void SetName(string v) { if (m_GameObject != null) m_GameObject.name = v; else base.SetName(v); }

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        /// <summary>
        /// Unity logs an error when the tag is not defined in the project; this stub only compares
        /// the strings, so any tag name is accepted.
        /// </summary>
        public bool CompareTag(string tag) => m_GameObject.tag == tag;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public Component GetComponent(string type) => m_GameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => m_GameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => m_GameObject.GetComponents(results);
        public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => m_GameObject.GetComponentsInChildren(includeInactive, results);
        public void GetComponentsInChildren<T>(List<T> results) => m_GameObject.GetComponentsInChildren(false, results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => m_GameObject.GetComponentInParent<T>(includeInactive);
        public Component GetComponentInParent(Type type) => m_GameObject.GetComponentInParent(type);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_GameObject.GetComponentsInParent<T>(includeInactive);

        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);
        public void SendMessageUpwards(string methodName, SendMessageOptions options) => m_GameObject.SendMessageUpwards(methodName, null, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.SendMessageUpwards(methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => m_GameObject.BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.BroadcastMessage(methodName, parameter, options);
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; Life.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.m_ActiveH && !m_Destroyed;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_InLoop;     // OnEnable sent, OnDisable not yet
        internal bool m_Started;
        TypeMessages m_Msgs;
        internal TypeMessages Msgs => m_Msgs ??= TypeMessages.Of(GetType());

        public bool useGUILayout { get; set; } = true;
        public static void print(object message) => Debug.Log(message);

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value == null ? 0 : 1) ?? Messages.Find(GetType(), methodName, value == null ? 1 : 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            IEnumerator e;
            try { e = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception ex) { EngineLoop.Report(ex); return null; }
            return Coroutines.Start(this, e, methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, c => ReferenceEquals(c.m_Root, routine));
        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, c => ReferenceEquals(c, routine));
        public void StopCoroutine(string methodName) => Coroutines.Stop(this, c => c.m_Method == methodName);
        public void StopAllCoroutines() => Coroutines.Stop(this, c => true);

        // ---- Invoke ----
        public void Invoke(string methodName, float time) => Coroutines.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Coroutines.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Coroutines.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Coroutines.CancelInvoke(this, methodName);
        public bool IsInvoking() => Coroutines.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Coroutines.IsInvoking(this, methodName);
    }

    // The engine's messages of one script type, found once.
    internal sealed class TypeMessages
    {
        static readonly Dictionary<Type, TypeMessages> cache = new Dictionary<Type, TypeMessages>();
        public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy, OnApplicationQuit;

        public static TypeMessages Of(Type t)
        {
            if (cache.TryGetValue(t, out var m)) return m;
            m = new TypeMessages
            {
                Awake = Messages.Find(t, "Awake", 0), OnEnable = Messages.Find(t, "OnEnable", 0),
                Start = Messages.Find(t, "Start", 0), FixedUpdate = Messages.Find(t, "FixedUpdate", 0),
                Update = Messages.Find(t, "Update", 0), LateUpdate = Messages.Find(t, "LateUpdate", 0),
                OnGUI = Messages.Find(t, "OnGUI", 0), OnDisable = Messages.Find(t, "OnDisable", 0),
                OnDestroy = Messages.Find(t, "OnDestroy", 0), OnApplicationQuit = Messages.Find(t, "OnApplicationQuit", 0),
            };
            cache[t] = m;
            return m;
        }
    }

    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name taking argc parameters, public or private.
        public static MethodInfo Find(Type type, string name, int argc)
        {
            if (type == null || name == null) return null;
            var key = (type, name, argc);
            if (cache.TryGetValue(key, out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length == argc) { found = m; break; }
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }

        public static object Call(object target, MethodInfo m, params object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { EngineLoop.Report(e); return null; }
        }

        public static bool Send(Object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null) return false;
            Call(target, m);
            return true;
        }

        // SendMessage on every script of the object; a method with one parameter gets the value.
        public static bool SendToObject(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                Type t = c.GetType();
                MethodInfo m = value != null ? Find(t, name, 1) ?? Find(t, name, 0) : Find(t, name, 0) ?? Find(t, name, 1);
                if (m == null) continue;
                any = true;
                if (m.GetParameters().Length == 0) Call(c, m);
                else
                {
                    Type pt = m.GetParameters()[0].ParameterType;
                    object arg = value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null);
                    if (arg != null && !pt.IsInstanceOfType(arg))
                    {
                        try { arg = Convert.ChangeType(arg, pt); }
                        catch { Debug.LogError("Failed to call function " + name + " of class " + t.Name + ": wrong parameter type"); continue; }
                    }
                    Call(c, m, arg);
                }
            }
            return any;
        }
    }
}
