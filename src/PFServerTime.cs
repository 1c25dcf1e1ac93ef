using System;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// The game server's clock. Once the signed-in client has asked the server for its time, the
/// server time is estimated from the device clock and the difference seen then. Before that, the
/// estimate is the device clock, and TimeInitalized tells callers so (they fall back to
/// DateTime.UtcNow themselves).
/// </summary>
public static class PFServerTime
{
    static TimeSpan offset;
    static bool answered;

    /// <summary>True once the server has told its time to the client that is logged in now.</summary>
    public static bool TimeInitalized
    {
        get { return answered && PlayFabClientAPI.IsClientLoggedIn(); }
    }

    /// <summary>The server's time now (UTC); the device clock while the server time is not known.</summary>
    public static DateTime CurrentEstimatedServerDateTime
    {
        get { return TimeInitalized ? DateTime.UtcNow + offset : DateTime.UtcNow; }
    }

    /// <summary>CurrentEstimatedServerDateTime in whole seconds since 1970-01-01 UTC.</summary>
    public static long PFUnixTime
    {
        get { return Fentetix.Common.ToUnixTime(CurrentEstimatedServerDateTime); }
    }

    /// <summary>
    /// Calls onDone once the server time is known: at once when it already is (unless forceCheck),
    /// else when the server answers. A failed request is logged and onDone is not called.
    /// </summary>
    public static void CheckPFUnixTime(bool forceCheck, Action onDone)
    {
        if (TimeInitalized && !forceCheck)
        {
            if (onDone != null)
                onDone();
            return;
        }
        PlayFabClientAPI.GetTime(new GetTimeRequest(), delegate(GetTimeResult result)
        {
            offset = result.Time - DateTime.UtcNow;
            answered = true;
            if (onDone != null)
                onDone();
        }, delegate(PlayFabError error)
        {
            Analytics.LogPFError("GetTime", error);
        });
    }
}
