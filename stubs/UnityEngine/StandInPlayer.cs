// The stand-in engine's own frame loop (not an engine API): Tick runs one frame (pending Starts,
// Update, Invokes and coroutines, LateUpdate, end-of-frame coroutines and destroys) and advances
// Time; Advance runs frames of 1/30 s; Quit sends OnApplicationQuit; Reset drops every object and the loaded assets.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class StandInPlayer
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();

        internal sealed class PendingInvoke
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float due;
            internal readonly float repeat;
            internal PendingInvoke(MonoBehaviour owner, string method, float due, float repeat)
            {
                this.owner = owner; this.method = method; this.due = due; this.repeat = repeat;
            }
        }

        internal static void ScheduleDestroy(Object target, float at) { destroys.Add((target, at)); }

        public static void Tick(float deltaTime)
        {
            Time.BeginFrame(deltaTime);
            // A behaviour woken by another's start starts in the same frame, before the updates.
            for (List<MonoBehaviour> starting; (starting = Live().Where(b => !b.started && b && b.isActiveAndEnabled).ToList()).Count > 0;)
                foreach (MonoBehaviour b in starting)
                    if (!b.started && b && b.isActiveAndEnabled) b.RunStart();
            foreach (MonoBehaviour b in Live().ToList())
                if (b.started && b && b.isActiveAndEnabled) Lifecycle.Call(b, "Update");
            foreach (PendingInvoke i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0f) i.due += i.repeat; else invokes.Remove(i);
                if (i.owner) Lifecycle.Call(i.owner, i.method); else invokes.Remove(i);
            }
            RunCoroutines(false);
            foreach (MonoBehaviour b in Live().ToList())
                if (b.started && b && b.isActiveAndEnabled) Lifecycle.Call(b, "LateUpdate");
            RunCoroutines(true);
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                if (d.target) d.target.DestroyNow();
            }
        }

        static IEnumerable<MonoBehaviour> Live() { return behaviours.ToList(); }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour b in Live())
                foreach (Coroutine c in b.coroutines.ToList())
                    if (!c.done && c.atEndOfFrame == endOfFrame && c.Ready()) c.Step();
        }

        public static void Advance(float seconds)
        {
            const float frame = 1f / 30f;
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / frame));
            for (int i = 0; i < frames; i++) Tick(frame);
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in Live()) if (b) Lifecycle.Call(b, "OnApplicationQuit");
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Live()) if (b) Lifecycle.Call(b, "OnApplicationPause", paused);
        }

        public static void Reset()
        {
            foreach (GameObject go in gameObjects.ToList()) go.destroyed = true;
            foreach (MonoBehaviour b in behaviours) { b.destroyed = true; b.coroutines.Clear(); }
            gameObjects.Clear();
            behaviours.Clear();
            invokes.Clear();
            destroys.Clear();
            Resources.Unload();
            Time.Reset();
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// realtimeSinceStartup here is the sum of the frame lengths passed to Tick, so it stops
        /// between frames; Unity's reads the real clock and keeps rising even when no frame runs.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time; } }
        /// <summary>
        /// Unity smooths this value over recent frames. Here it is just the current deltaTime.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Unity's fixedTime steps in whole fixedDeltaTime increments. Here it equals time, and
        /// fixedDeltaTime is stored but never read by this loop.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static double timeAsDouble { get { return time; } }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
