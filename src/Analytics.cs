using System.Collections.Generic;
using System.Linq;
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
}
