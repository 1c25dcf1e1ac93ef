using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's start: Awake makes it the one Instance, Start sets the game going, and the game is
/// saved when the application is paused or quits.
/// </summary>
public class GameLogic : MonoBehaviour
{
    public static GameLogic Instance;

    // Passes and spacing of MultiPassScreenOrientationCheck: a full-screen ad or offerwall can
    // hand the screen back in another orientation a moment after it reports closed.
    const int OrientationCheckPasses = 3;
    const float OrientationCheckSpacing = 0.5f;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        StartCoroutine(TimerController.Run());
    }

    /// <summary>Runs the action once that many seconds of game time have passed.</summary>
    public Coroutine StartCoroutineWithDelay(Action action, float delay)
    {
        return StartCoroutine(RunWithDelay(action, delay));
    }

    IEnumerator RunWithDelay(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }

    /// <summary>
    /// Puts the screen back into the game's portrait orientation, now and on a few later passes,
    /// after something outside the game (an ad, the offerwall) had the screen.
    /// </summary>
    public static void MultiPassScreenOrientationCheck()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        if (Instance != null)
            Instance.StartCoroutine(OrientationPasses());
    }

    static IEnumerator OrientationPasses()
    {
        for (int pass = 1; pass < OrientationCheckPasses; pass++)
        {
            yield return new WaitForSecondsRealtime(OrientationCheckSpacing);
            Screen.orientation = ScreenOrientation.Portrait;
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
            Save();
    }

    void OnApplicationQuit()
    {
        Save();
    }

    void Save()
    {
        PlayerPrefs.Save();
    }
}
