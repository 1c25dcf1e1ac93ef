using System;
using System.Collections;
using UnityEngine;

/// <summary>Small coroutines that run an action later.</summary>
public static class CoroutineUtility
{
    /// <summary>Runs the action once that many seconds of game time have passed.</summary>
    public static IEnumerator SimpleTimer(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    /// <summary>Runs the action in the next frame.</summary>
    public static IEnumerator SimpleWaitFrame(Action action)
    {
        yield return null;
        action();
    }
}
