using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screen's shape: portrait or landscape, its aspect ratio, and the camera's sideways offset
/// for each ratio (in landscape the mine moves aside for the menu). ScreenRescaled tells when the
/// shape changed; GameLogic checks it every frame.
/// </summary>
public static class GUIextensions
{
    public enum AspectRatio
    {
        Tall,
        Standard,
        Landscape
    }

    /// <summary>The camera's x position for each aspect ratio.</summary>
    public static readonly Dictionary<AspectRatio, float> CamXOffsets = new Dictionary<AspectRatio, float>
    {
        { AspectRatio.Tall, 0f },
        { AspectRatio.Standard, 0f },
        { AspectRatio.Landscape, 2f }
    };

    // Phones taller than 2:1 count as tall.
    const float TallRatio = 2f;

    public static event Action ScreenRescaled;

    static int lastWidth = Screen.width;
    static int lastHeight = Screen.height;

    public static bool IsLandscape
    {
        get { return Screen.width > Screen.height; }
    }

    public static AspectRatio CurrentAspectRatio
    {
        get
        {
            if (IsLandscape)
                return AspectRatio.Landscape;
            return (float)Screen.height / Screen.width >= TallRatio ? AspectRatio.Tall : AspectRatio.Standard;
        }
    }

    /// <summary>Raises ScreenRescaled when the screen's size changed since the last check.</summary>
    public static void CheckScreenSize()
    {
        if (Screen.width == lastWidth && Screen.height == lastHeight)
            return;
        lastWidth = Screen.width;
        lastHeight = Screen.height;
        if (ScreenRescaled != null)
            ScreenRescaled();
    }
}
