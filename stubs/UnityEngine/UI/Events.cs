// Stand-in for UnityEngine.Events (engine, not rebuilt): UnityAction delegates and UnityEvent /
// UnityEvent<T0> holding persistent listeners (a target object and a method name, as a scene's
// inspector wires them: serialized, so a copy of an object calls the copy of its target) and runtime
// listeners; Invoke calls the persistent ones, then the runtime ones in the order they were added. A
// persistent call takes the event's arguments, none, or the one argument the inspector set on it.
// UnityEditor.Events.UnityEventTools.Add*PersistentListener is how a scene builder wires one.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum PersistentListenerMode { EventDefined, Void, Int, String, Bool }

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public PersistentListenerMode mode;
        public int intArgument;
        public string stringArgument;
        public bool boolArgument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        public abstract void RemoveAllListeners();
        public int GetPersistentEventCount() => m_PersistentCalls.Count;
        public Object GetPersistentTarget(int index) => m_PersistentCalls[index].target;
        public string GetPersistentMethodName(int index) => m_PersistentCalls[index].methodName;

        protected void InvokePersistent(Type[] types, params object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null) continue;
                object[] given = call.mode == PersistentListenerMode.Void ? new object[0] : call.mode == PersistentListenerMode.Int ? new object[] { call.intArgument }
                    : call.mode == PersistentListenerMode.String ? new object[] { call.stringArgument }
                    : call.mode == PersistentListenerMode.Bool ? new object[] { call.boolArgument } : args;
                Type[] takes = call.mode == PersistentListenerMode.EventDefined ? types : Array.ConvertAll(given, a => a.GetType());
                MethodInfo m = call.target.GetType().GetMethod(call.methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, takes, null);
                m?.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, given, null);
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
        public static void AddVoidPersistentListener(UnityEventBase ev, UnityAction call) => Add(ev, call).mode = PersistentListenerMode.Void;
        public static void AddIntPersistentListener(UnityEventBase ev, UnityAction<int> call, int argument)
        {
            PersistentCall c = Add(ev, call);
            c.mode = PersistentListenerMode.Int;
            c.intArgument = argument;
        }
        public static void AddStringPersistentListener(UnityEventBase ev, UnityAction<string> call, string argument)
        {
            PersistentCall c = Add(ev, call);
            c.mode = PersistentListenerMode.String;
            c.stringArgument = argument;
        }

        public static void AddBoolPersistentListener(UnityEventBase ev, UnityAction<bool> call, bool argument)
        {
            PersistentCall c = Add(ev, call);
            c.mode = PersistentListenerMode.Bool;
            c.boolArgument = argument;
        }

        // A void call of the target's method by its name, at that index of the event's persistent calls.
        public static void RegisterVoidPersistentListenerWithoutValidation(UnityEventBase ev, int index, Object target, string methodName)
        {
            while (ev.m_PersistentCalls.Count <= index) ev.m_PersistentCalls.Add(new PersistentCall());
            ev.m_PersistentCalls[index] = new PersistentCall { target = target, methodName = methodName, mode = PersistentListenerMode.Void };
        }

        static PersistentCall Add(UnityEventBase ev, System.Delegate call)
        {
            if (!(call.Target is Object target)) throw new System.ArgumentException("A persistent listener's target must be an Object.");
            var c = new PersistentCall { target = target, methodName = call.Method.Name };
            ev.m_PersistentCalls.Add(c);
            return c;
        }
    }
}
