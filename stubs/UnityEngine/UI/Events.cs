// Stand-in for UnityEngine.Events (engine, not rebuilt): UnityAction delegates and UnityEvent /
// UnityEvent<T0> holding runtime listeners, called in the order they were added by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] private List<UnityAction> calls = new List<UnityAction>();
        private List<UnityAction> Calls => calls ??= new List<UnityAction>();
        public void AddListener(UnityAction call) { if (call != null) Calls.Add(call); }
        public void RemoveListener(UnityAction call) { Calls.Remove(call); }
        public override void RemoveAllListeners() { Calls.Clear(); }
        public void Invoke() { foreach (UnityAction a in Calls.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] private List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        private List<UnityAction<T0>> Calls => calls ??= new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { if (call != null) Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Calls.Remove(call); }
        public override void RemoveAllListeners() { Calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Calls.ToArray()) a(arg0); }
    }
}
