/*
 * Static input and device hooks whose keyboard, vibration and activity-indicator methods have
 * empty bodies; IsKeyboardShowing always returns false, so callers never see a keyboard.
 */
using UnityEngine;

public static class InputController
{
    static TouchScreenKeyboard touchKeyboard;

    public static void InitKeyboard()
    {
    }

    public static void DisableKeyboard()
    {
    }

    public static bool IsKeyboardShowing()
    {
        return false;
    }

    public static void Vibrate()
    {
    }

    public static void StartActivityIndicatorWithTimeout(int seconds = 5)
    {
    }

    public static void StopActivityIndicator()
    {
    }
}
