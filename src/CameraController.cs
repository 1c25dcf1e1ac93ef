using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's cameras by role: the main camera and the one mobs (and bosses) are drawn and
/// tapped through. A camera missing from the scene is made on first use, orthographic at the
/// origin looking down +z.
/// </summary>
public static class CameraController
{
    public enum CameraType
    {
        Main,
        Mob
    }

    static readonly Dictionary<CameraType, Camera> cameras = new Dictionary<CameraType, Camera>();

    public static Camera GetCameraOfType(CameraType type)
    {
        Camera camera;
        if (!cameras.TryGetValue(type, out camera) || !camera)
        {
            camera = new GameObject(type + "Camera").AddComponent<Camera>();
            camera.orthographic = true;
            if (type == CameraType.Main)
                camera.tag = "MainCamera";
            cameras[type] = camera;
        }
        return camera;
    }

    // Scene helpers
    /// <summary>Switches the camera of that role on or off.</summary>
    public static void SetCameraState(CameraType type, bool state)
    {
        GetCameraOfType(type).enabled = state;
    }
}
