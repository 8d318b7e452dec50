// Stand-in for UnityEngine.Events (engine, not rebuilt): UnityAction delegates and UnityEvent /
// UnityEvent<T0> holding persistent listeners (a target object and a method name, as a scene's
// inspector wires them: serialized, so a copy of an object calls the copy of its target) and runtime
// listeners; Invoke calls the persistent ones, then the runtime ones in the order they were added.
// UnityEditor.Events.UnityEventTools.AddPersistentListener is how a scene builder wires one.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        public abstract void RemoveAllListeners();
        public int GetPersistentEventCount() => m_PersistentCalls.Count;

        protected void InvokePersistent(Type[] types, params object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null) continue;
                MethodInfo m = call.target.GetType().GetMethod(call.methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, types, null);
                m?.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] private List<UnityAction> calls = new List<UnityAction>();
        private List<UnityAction> Calls => calls ??= new List<UnityAction>();
        public void AddListener(UnityAction call) { if (call != null) Calls.Add(call); }
        public void RemoveListener(UnityAction call) { Calls.Remove(call); }
        public override void RemoveAllListeners() { Calls.Clear(); }
        public void Invoke()
        {
            InvokePersistent(Type.EmptyTypes);
            foreach (UnityAction a in Calls.ToArray()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] private List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        private List<UnityAction<T0>> Calls => calls ??= new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { if (call != null) Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Calls.Remove(call); }
        public override void RemoveAllListeners() { Calls.Clear(); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new[] { typeof(T0) }, arg0);
            foreach (UnityAction<T0> a in Calls.ToArray()) a(arg0);
        }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine;
    using UnityEngine.Events;

    // The editor's way of wiring an event as the inspector does: the listener's object and method.
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent ev, UnityAction call) => Add(ev, call);
        public static void AddPersistentListener<T0>(UnityEvent<T0> ev, UnityAction<T0> call) => Add(ev, call);

        static void Add(UnityEventBase ev, System.Delegate call)
        {
            if (!(call.Target is Object target)) throw new System.ArgumentException("A persistent listener's target must be an Object.");
            ev.m_PersistentCalls.Add(new PersistentCall { target = target, methodName = call.Method.Name });
        }
    }
}
