// Stand-in for UnityEngine's coroutine scheduler and yield instructions (engine, not rebuilt):
// Coroutine, YieldInstruction, WaitForSeconds (game time), WaitForSecondsRealtime (the loop's
// unscaled clock), WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil/WaitWhile,
// CustomYieldInstruction, AsyncOperation, and the MonoBehaviour.Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_Method;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal Wait m_Wait;
        internal double m_Until;
        internal int m_MinFrame;
        internal Coroutine m_WaitCo;
        internal AsyncOperation m_WaitOp;
        internal bool m_Done;
        internal bool m_Running;
        internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Routine, Async }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                // Time.realtimeSinceStartup in this stub is the loop's summed unscaled frame time.
                // This wait therefore ends only after enough Step calls of FrameSeconds each,
                // however much real time passes, unlike Unity, where it follows the real clock.
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < until;
                if (!wait) until = -1f;
                return wait;
            }
        }
        public override void Reset() { until = -1f; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        internal int m_Reached90Frame;
        public bool isDone => m_Done;
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// In this stub, priority is only stored and changes no order of completion, unlike Unity,
        /// where it orders pending asynchronous operations.
        /// </summary>
        public int priority { get; set; }
        internal static AsyncOperation Finished() => new AsyncOperation { m_Done = true, progress = 1f };
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> All = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();

        sealed class InvokeTimer
        {
            public MonoBehaviour Owner; public string Name; public MethodInfo Method;
            public double Time; public float Rate; public bool Cancelled;
        }

        public static void Clear() { All.Clear(); invokes.Clear(); }

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) { Debug.LogError("Coroutine continue failure: routine is null"); return null; }
            GameObject go = owner.m_GameObject;
            if (go == null || !go.m_ActiveH || go.IsAsset || owner.m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (go != null ? go.name : "") + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Root = routine, m_Method = method };
            c.m_Stack.Push(routine);
            All.Add(c);
            Advance(c);
            return c;
        }

        public static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in All)
                if (!c.m_Done && ReferenceEquals(c.m_Owner, owner) && match(c)) c.m_Done = true;
        }

        // Called when a script's object is deactivated or destroyed.
        public static void StopOwner(MonoBehaviour owner)
        {
            foreach (Coroutine c in All) if (ReferenceEquals(c.m_Owner, owner)) c.m_Done = true;
        }

        // Runs the coroutine until it yields something that waits.
        static void Advance(Coroutine c)
        {
            c.m_Running = true;
            try
            {
                while (!c.m_Done)
                {
                    IEnumerator top = c.m_Stack.Peek();
                    bool moved;
                    try { moved = top.MoveNext(); }
                    catch (Exception e) { EngineLoop.Report(e); c.m_Done = true; break; }
                    if (c.m_Done) break;
                    if (!moved)
                    {
                        c.m_Stack.Pop();
                        if (c.m_Stack.Count == 0) { c.m_Done = true; break; }
                        continue;
                    }
                    object y = top.Current;
                    int next = Time.frameCount + 1;
                    switch (y)
                    {
                        case null: c.m_Wait = Coroutine.Wait.Frame; c.m_MinFrame = next; return;
                        case WaitForSeconds w: c.m_Wait = Coroutine.Wait.Seconds; c.m_Until = Time.timeAsDouble + w.m_Seconds; c.m_MinFrame = next; return;
                        case WaitForFixedUpdate _: c.m_Wait = Coroutine.Wait.Fixed; return;
                        case WaitForEndOfFrame _: c.m_Wait = Coroutine.Wait.EndOfFrame; return;
                        case Coroutine other:
                            if (other.m_Done) continue;
                            c.m_Wait = Coroutine.Wait.Routine; c.m_WaitCo = other; return;
                        case AsyncOperation op:
                            if (op.isDone) continue;
                            c.m_Wait = Coroutine.Wait.Async; c.m_WaitOp = op; return;
                        case IEnumerator nested:
                            c.m_Stack.Push(nested); continue;
                        default: c.m_Wait = Coroutine.Wait.Frame; c.m_MinFrame = next; return;
                    }
                }
            }
            finally { c.m_Running = false; }
        }

        static bool Due(Coroutine c, Coroutine.Wait phase)
        {
            switch (c.m_Wait)
            {
                case Coroutine.Wait.Frame: return phase == Coroutine.Wait.Frame && Time.frameCount >= c.m_MinFrame;
                case Coroutine.Wait.Seconds: return phase == Coroutine.Wait.Frame && Time.frameCount >= c.m_MinFrame && Time.timeAsDouble >= c.m_Until;
                case Coroutine.Wait.Routine: return c.m_WaitCo.m_Done;
                case Coroutine.Wait.Async: return c.m_WaitOp.isDone;
                default: return c.m_Wait == phase;
            }
        }

        // Resumes the coroutines waiting for this point of the frame (Frame = after Update).
        public static void Resume(Coroutine.Wait phase)
        {
            if (All.Count == 0) return;
            foreach (Coroutine c in All.ToArray())
            {
                if (c.m_Done || c.m_Running) continue;
                if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.m_ActiveH) { c.m_Done = true; continue; }
                if (Due(c, phase)) { c.m_WaitCo = null; c.m_WaitOp = null; Advance(c); }
            }
            All.RemoveAll(c => c.m_Done);
        }

        // ---- Invoke ----
        public static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
        {
            MethodInfo m = Messages.Find(owner.GetType(), name, 0);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(new InvokeTimer { Owner = owner, Name = name, Method = m, Time = Time.timeAsDouble + Math.Max(0f, time), Rate = rate });
        }
        public static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (InvokeTimer t in invokes) if (ReferenceEquals(t.Owner, owner) && (name == null || t.Name == name)) t.Cancelled = true;
        }
        public static bool IsInvoking(MonoBehaviour owner, string name)
        {
            foreach (InvokeTimer t in invokes) if (!t.Cancelled && ReferenceEquals(t.Owner, owner) && (name == null || t.Name == name)) return true;
            return false;
        }
        public static void CancelOwner(MonoBehaviour owner) => CancelInvoke(owner, null);

        public static void RunInvokes()
        {
            if (invokes.Count == 0) return;
            foreach (InvokeTimer t in invokes.ToArray())
            {
                if (t.Cancelled || t.Owner.m_Destroyed) { t.Cancelled = true; continue; }
                if (Time.timeAsDouble < t.Time) continue;
                if (t.Rate > 0f) t.Time += t.Rate; else t.Cancelled = true;
                Messages.Call(t.Owner, t.Method);
            }
            invokes.RemoveAll(t => t.Cancelled);
        }
    }
}
