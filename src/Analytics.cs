using System.Collections.Generic;
using System.Linq;
using PlayFab;
using UnityEngine;

/// <summary>
/// The game's analytics log. The analytics provider belongs to the host platform; here each
/// event is written as one log line: its kind and its parameters.
/// </summary>
public static class Analytics
{
    public static void LogEvent(AnalyticsEvent analyticsEvent, Dictionary<string, object> parameters)
    {
        string values = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
        Debug.Log("Analytics " + analyticsEvent + ": " + values);
    }

    /// <summary>Logs a failed call to the game's server: where it was made, the error and anything extra.</summary>
    public static void LogPFError(string context, PlayFabError error, object extra = null)
    {
        string report = error == null ? "no error" : error.Error + " " + error.GenerateErrorReport();
        Debug.LogWarning("Analytics PlayFabError " + context + ": " + report + (extra == null ? "" : " (" + extra + ")"));
    }

    /// <summary>Tags the events that follow with the player's account on the game's server.</summary>
    public static void PlayFabIDSet(string playFabId)
    {
        Debug.Log("Analytics PlayFabID: " + playFabId);
    }
}
