using System.Collections;
using UnityEngine;

/// <summary>
/// Slows or speeds up the game's time: the time scale moves from one value to another over a
/// duration of real seconds, eased by a power of the elapsed share (1 is even, 2 starts slow).
/// </summary>
public static class TimeScaleController
{
    static Coroutine running;

    public static void SetTimeScale(float from, float to, float duration, float easePower = 2f)
    {
        StopRunning();
        if (GameLogic.Instance == null || duration <= 0f)
        {
            Time.timeScale = to;
            return;
        }
        running = GameLogic.Instance.StartCoroutine(Ease(from, to, duration, easePower));
    }

    /// <summary>Back to normal time at once.</summary>
    public static void ResetTimeScale()
    {
        StopRunning();
        Time.timeScale = 1f;
    }

    static void StopRunning()
    {
        if (running != null && GameLogic.Instance != null)
            GameLogic.Instance.StopCoroutine(running);
        running = null;
    }

    static IEnumerator Ease(float from, float to, float duration, float easePower)
    {
        for (float passed = 0f; passed < duration; passed += Time.unscaledDeltaTime)
        {
            Time.timeScale = Mathf.Lerp(from, to, Mathf.Pow(passed / duration, easePower));
            yield return null;
        }
        Time.timeScale = to;
        running = null;
    }
}
