using UnityEngine;

/// <summary>What the game needs to know about the device it runs on.</summary>
public static class PlatformController
{
    // Devices with less memory than this get the lighter graphics (one light, fewer effects).
    const int LowEndMemoryMegabytes = 2048;

    public static bool IsLowEndGraphicsDevice()
    {
        return SystemInfo.systemMemorySize < LowEndMemoryMegabytes;
    }

    /// <summary>
    /// The device's own sign-in: the signed-in Steam user's ID, all zeros when no Steam user is
    /// signed in (PFAuthController then has no device login to use).
    /// </summary>
    public static string DeviceID()
    {
        return SteamWrapper.Instance.steamID;
    }

    // About screen
    /// <summary>The app's build number as the platform gives it (the application version here).</summary>
    public static string GetAppBuildNumber()
    {
        return UnityEngine.Application.version;
    }
}
