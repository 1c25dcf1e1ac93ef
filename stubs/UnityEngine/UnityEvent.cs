// Stand-in for the engine's UnityEngine.Events: UnityAction delegates and UnityEvent with zero to
// four arguments, whose listeners are called in the order they were added, the persistent ones (set
// on an asset, see UnityEditor.Events.UnityEventTools) first.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();
        internal readonly List<Delegate> persistent = new List<Delegate>();
        public void RemoveAllListeners() { listeners.Clear(); }
        public int GetPersistentEventCount() { return persistent.Count; }
        public string GetPersistentMethodName(int index) { return persistent[index].Method.Name; }
        protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
        protected void Remove(Delegate d) { int i = listeners.LastIndexOf(d); if (i >= 0) listeners.RemoveAt(i); }
        /// <summary>
        /// Unity skips a persistent listener whose call state is set to Off, or set to editor-only
        /// while playing. Here every persistent delegate is always called, ahead of the runtime
        /// ones.
        /// </summary>
        protected void Call(Action<Delegate> call) { foreach (Delegate d in persistent.Concat(listeners).ToArray()) call(d); }

        /// <summary>A copy holding the persistent listeners, each on the object map gives for its target (Instantiate).</summary>
        internal UnityEventBase CopyPersistent(Func<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate d in persistent)
                copy.persistent.Add(Delegate.CreateDelegate(d.GetType(), map((Object)d.Target), d.Method));
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { Call(d => ((UnityAction)d)()); }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { Call(d => ((UnityAction<T0>)d)(arg0)); }
    }
    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { Call(d => ((UnityAction<T0, T1>)d)(arg0, arg1)); }
    }
    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { Call(d => ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2)); }
    }
    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2, T3> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3) { Call(d => ((UnityAction<T0, T1, T2, T3>)d)(arg0, arg1, arg2, arg3)); }
    }
}
