/*
 * Shows the time left until an end time as text, refreshed each second by a repeating Invoke, and
 * blank when no end time is set.
 */
using System;
using UnityEngine;
using TMPro;

/// <summary>Counts down to a time (UTC) in its text, once a second; empty when there is none.</summary>
public class UITextCountdownHelper : MonoBehaviour
{
    public TextMeshProUGUI CountdownText;

    private DateTime? endTime;

    public void SetTimeRemaining(DateTime? endTimeUtc)
    {
        endTime = endTimeUtc;
        // Stops the earlier repeat, so that calling this again does not stack two timers.
        CancelInvoke("UpdateText");
        UpdateText();
        if (endTime.HasValue)
        {
            InvokeRepeating("UpdateText", 1f, 1f);
        }
    }

    private void UpdateText()
    {
        if (CountdownText == null)
        {
            return;
        }
        if (!endTime.HasValue)
        {
            CountdownText.text = "";
            return;
        }
        DateTime now = PFServerTime.TimeInitalized ? PFServerTime.CurrentEstimatedServerDateTime : DateTime.UtcNow;
        // Clamped at zero, so a passed end time shows zero rather than a negative count.
        double seconds = Math.Max(0d, (endTime.Value - now).TotalSeconds);
        CountdownText.text = GUIUtil.SecondsToMinutesPrettyString((int)seconds);
    }
}
