// Stand-in for the engine's MonoBehaviour: the lifecycle messages found by name through
// reflection (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy,
// OnApplicationPause, OnApplicationQuit), coroutines and Invoke/InvokeRepeating, all driven by
// StandInPlayer's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return cache[(type, name)] = m;
        }
        internal static void CallPlain(object o, string name)
        {
            MethodInfo m = o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            m?.Invoke(o, null);
        }
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; }

        internal void Activated()
        {
            if (destroyed || !gameObject.activeInHierarchy) return;
            if (!awoken)
            {
                awoken = true;
                StandInPlayer.behaviours.Add(this);
                Lifecycle.Call(this, "Awake");
            }
            if (enabledValue && !enabledCalled && !destroyed)
            {
                enabledCalled = true;
                Lifecycle.Call(this, "OnEnable");
            }
        }
        internal void Deactivated()
        {
            StopAllCoroutines();
            if (!enabledCalled) return;
            enabledCalled = false;
            Lifecycle.Call(this, "OnDisable");
        }
        internal void Destroyed()
        {
            if (isActiveAndEnabled) Deactivated();
            StopAllCoroutines();
            CancelInvoke();
            if (awoken) Lifecycle.Call(this, "OnDestroy");
            StandInPlayer.behaviours.Remove(this);
        }
        internal void RunStart()
        {
            started = true;
            object r = Lifecycle.Call(this, "Start");
            if (r is IEnumerator e) StartCoroutine(e);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            var c = new Coroutine(this, routine);
            if (!isActiveAndEnabled && !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var e = (IEnumerator)Lifecycle.Find(GetType(), methodName).Invoke(this, value == null ? null : new[] { value });
            Coroutine c = StartCoroutine(e);
            c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.Where(c => c.root == routine).ToList()) StopCoroutine(c);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName).ToList()) StopCoroutine(c);
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }

        public void Invoke(string methodName, float time) { StandInPlayer.invokes.Add(new StandInPlayer.PendingInvoke(this, methodName, Time.time + time, -1f)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { StandInPlayer.invokes.Add(new StandInPlayer.PendingInvoke(this, methodName, Time.time + time, repeatRate)); }
        public void CancelInvoke() { StandInPlayer.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { StandInPlayer.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking() { return StandInPlayer.invokes.Any(i => i.owner == this); }
        public bool IsInvoking(string methodName) { return StandInPlayer.invokes.Any(i => i.owner == this && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; until = -1f; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1f;
                return false;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    /// <summary>An asynchronous load: it is done from the frame after the one it was started in.</summary>
    public class AsyncOperation : YieldInstruction
    {
        readonly int startFrame = Time.frameCount;
        public bool isDone { get { return Time.frameCount > startFrame; } }
        /// <summary>
        /// Progress jumps straight from 0 to 1 here, whereas Unity reports intermediate values
        /// while loading.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        /// <summary>
        /// This property is stored but never read, so setting it to false does not hold the
        /// operation back. In Unity that setting keeps isDone false and progress at 0.9 until it is
        /// set back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator root;
        internal string methodName;
        internal bool done;
        object waitingOn;
        int yieldFrame;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal bool atEndOfFrame { get { return waitingOn is WaitForEndOfFrame; } }

        internal bool Ready()
        {
            switch (waitingOn)
            {
                case null: return Time.frameCount > yieldFrame;
                case WaitForSeconds _: return Time.time >= resumeAt;
                case WaitForEndOfFrame _: return true;
                case Coroutine c: return c.done;
                case IEnumerator e: return !e.MoveNext();
                default: return Time.frameCount > yieldFrame;
            }
        }

        internal void Step()
        {
            while (!done)
            {
                if (stack.Count == 0) { Finish(); return; }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (!more) { stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waitingOn = current;
                yieldFrame = Time.frameCount;
                if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                if (current is CustomYieldInstruction cy && !cy.keepWaiting) { waitingOn = null; }
                return;
            }
        }

        void Finish()
        {
            done = true;
            owner.coroutines.Remove(this);
        }
    }
}
