using UnityEngine;

/// <summary>
/// Shows the flyby popups: one at a time, the newest replacing the one on screen. There is no
/// screen to draw on here, so the popup is written to the log.
/// </summary>
public class PopupViewController
{
    /// <summary>The popup on screen, null before the first one.</summary>
    public FlybyPopup CurrentPopup { get; private set; }

    /// <summary>How many popups have been shown.</summary>
    public int ShownCount { get; private set; }

    float shownAt;

    /// <summary>True while the last popup is on screen (for its duration).</summary>
    public bool PopupActive()
    {
        return CurrentPopup != null && Time.time < shownAt + CurrentPopup.duration;
    }

    public void ShowPopup(FlybyPopup popup, bool priority = false)
    {
        if (popup == null)
            return;
        CurrentPopup = popup;
        shownAt = Time.time;
        ShownCount++;
        Debug.Log("[popup] " + popup.title + ": " + popup.body);
    }
}
