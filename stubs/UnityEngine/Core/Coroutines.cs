// Stand-in for the engine's coroutine types: what a coroutine may yield (null, WaitForSeconds on
// scaled time, WaitForSecondsRealtime, WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil/WaitWhile,
// another Coroutine, a nested IEnumerator, an AsyncOperation) and the Coroutine that
// Engine steps in the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // Yielded as a nested IEnumerator: the coroutine waits while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_Until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_Until < 0f) m_Until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < m_Until) return true;
                m_Until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, Fixed, Routine, Operation }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal readonly string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_Frame;
        internal float m_Time;
        internal object m_On;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Root = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal bool Ready(bool fixedPhase, bool endPhase)
        {
            if (m_Done) return false;
            switch (m_Wait)
            {
                case Wait.Fixed: return fixedPhase && Time.frameCount >= m_Frame;
                case Wait.EndOfFrame: return endPhase && Time.frameCount >= m_Frame;
                case Wait.Frame: return !fixedPhase && !endPhase && Time.frameCount >= m_Frame;
                case Wait.Seconds: return !fixedPhase && !endPhase && Time.frameCount >= m_Frame && Time.time >= m_Time;
                case Wait.Routine: return !fixedPhase && !endPhase && ((Coroutine)m_On).m_Done;
                default: return !fixedPhase && !endPhase && ((AsyncOperation)m_On).isDone;
            }
        }

        // Runs the routine to its next yield and records what it waits for.
        internal void Step()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, m_Owner); m_Done = true; return; }
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) { m_Done = true; return; }
                    continue;
                }
                object y = top.Current;
                int next = Time.frameCount + 1;
                m_On = y;
                switch (y)
                {
                    case IEnumerator nested: m_Stack.Push(nested); continue;
                    case Coroutine c when c.m_Done: continue;
                    case Coroutine _: m_Wait = Wait.Routine; return;
                    case AsyncOperation op when op.isDone: continue;
                    case AsyncOperation _: m_Wait = Wait.Operation; return;
                    case WaitForSeconds w: m_Wait = Wait.Seconds; m_Frame = next; m_Time = Time.time + w.m_Seconds; return;
                    case WaitForEndOfFrame _: m_Wait = Wait.EndOfFrame; m_Frame = Engine.s_InFrame && !Engine.s_InEndOfFrame ? Time.frameCount : next; return;
                    case WaitForFixedUpdate _: m_Wait = Wait.Fixed; m_Frame = next; return;
                    default: m_Wait = Wait.Frame; m_Frame = next; return;
                }
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_Completed;
        internal int m_ReadyFrame;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// priority is only stored. Async loads here activate strictly in request order, while
        /// Unity uses priority to order pending operations.
        /// </summary>
        public int priority { get; set; }
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value?.Invoke(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }

        // For the stand-ins: ends the operation and tells its listeners.
        internal void Finish()
        {
            if (isDone) return;
            progress = 1f;
            isDone = true;
            Action<AsyncOperation> c = m_Completed;
            m_Completed = null;
            c?.Invoke(this);
        }
    }
}
