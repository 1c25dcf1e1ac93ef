using System.Collections;
using UnityEngine;

/// <summary>Waits that go on while the game's time is slowed or stopped.</summary>
public static class CoroutineUtil
{
    /// <summary>Waits that many real (unscaled) seconds.</summary>
    public static IEnumerator WaitForRealSeconds(float seconds)
    {
        float end = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < end)
            yield return null;
    }
}
