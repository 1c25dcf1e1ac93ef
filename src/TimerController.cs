using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named timers on the frame loop. A timer first fires after its delay, then, when it repeats,
/// once per interval, calling every callback subscribed under its name. Timers count real
/// (unscaled) seconds; GameLogic runs them from its start.
/// </summary>
public static class TimerController
{
    class Timer
    {
        public float interval;
        public bool repeat;
        public float nextFire;
        public Action callbacks;
    }

    static readonly Dictionary<string, Timer> timers = new Dictionary<string, Timer>();
    static float now;

    /// <summary>
    /// Starts (or restarts) the named timer and subscribes the callback to it; a callback already
    /// subscribed is not added twice.
    /// </summary>
    public static void AddStartTimer(string name, float delay, float interval, bool repeat, Action callback)
    {
        Timer timer;
        if (!timers.TryGetValue(name, out timer))
            timers[name] = timer = new Timer();
        timer.interval = interval;
        timer.repeat = repeat;
        timer.nextFire = now + delay;
        timer.callbacks -= callback;
        timer.callbacks += callback;
    }

    /// <summary>Stops the named timer; its callbacks are not called again.</summary>
    public static void Stop(string name)
    {
        timers.Remove(name);
    }

    /// <summary>Unsubscribes the callback and stops the named timer.</summary>
    public static void StopAndUnsubscribe(string name, Action callback)
    {
        Timer timer;
        if (timers.TryGetValue(name, out timer))
            timer.callbacks -= callback;
        Stop(name);
    }

    /// <summary>Runs the timers, one step a frame, for as long as the runner lives.</summary>
    public static IEnumerator Run()
    {
        while (true)
        {
            Tick(Time.unscaledDeltaTime);
            yield return null;
        }
    }

    static void Tick(float deltaTime)
    {
        now += deltaTime;
        foreach (KeyValuePair<string, Timer> pair in new List<KeyValuePair<string, Timer>>(timers))
        {
            Timer timer = pair.Value, current;
            // A long frame fires a repeating timer once for every interval it covered.
            while (now >= timer.nextFire && timers.TryGetValue(pair.Key, out current) && current == timer)
            {
                if (timer.repeat && timer.interval > 0f)
                    timer.nextFire += timer.interval;
                else
                    timers.Remove(pair.Key);
                if (timer.callbacks != null)
                    timer.callbacks();
            }
        }
    }
}
