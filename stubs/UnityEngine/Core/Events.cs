// Stand-in for the engine's UnityEngine.Events: delegates and events with runtime listeners
// (there is no inspector, so no persistent listeners).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>
        /// Listeners can only be added: this stub has no RemoveListener or RemoveAllListeners,
        /// which Unity's UnityEvent classes provide.
        /// </summary>
        internal readonly List<Delegate> m_Listeners = new List<Delegate>();
        protected void Add(Delegate d) { if (d != null) m_Listeners.Add(d); }
        protected void Call(Action<Delegate> each) { foreach (Delegate d in m_Listeners.ToArray()) each(d); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void Invoke() => Call(d => ((UnityAction)d)());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void Invoke(T0 arg0) => Call(d => ((UnityAction<T0>)d)(arg0));
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void Invoke(T0 arg0, T1 arg1) => Call(d => ((UnityAction<T0, T1>)d)(arg0, arg1));
    }
}
