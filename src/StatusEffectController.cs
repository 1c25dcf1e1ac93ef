using System.Collections.Generic;

/// <summary>
/// The player's status effects, one per StatusSource. A timed effect counts down once a second on
/// the frame loop (through TimerController) and ends when its seconds run out; a permanent one
/// (not counted down, e.g. Mathf.Infinity seconds) lasts until RemoveStatusEffect.
/// </summary>
public static class StatusEffectController
{
    const string CountdownTimerName = "StatusEffectCountdown";

    /// <summary>The sources whose effects count down (the timed ones).</summary>
    public static List<StatusSource> statusEffectsBeingCountedDown = new List<StatusSource>();

    static readonly Dictionary<StatusSource, float> s_secondsRemaining = new Dictionary<StatusSource, float>();

    /// <summary>
    /// Sets the source's effect to last the seconds given, replacing any effect it had. When
    /// countDown is false the seconds are not counted down and the effect stays until removed.
    /// </summary>
    public static void SetStatusEffect(StatusSource statusSource, float seconds, bool countDown = true)
    {
        if (seconds <= 0f)
        {
            RemoveStatusEffect(statusSource);
            return;
        }

        s_secondsRemaining[statusSource] = seconds;
        statusEffectsBeingCountedDown.Remove(statusSource);
        if (countDown)
        {
            statusEffectsBeingCountedDown.Add(statusSource);
            // One timer counts every timed effect down; it is started with the first of them.
            if (statusEffectsBeingCountedDown.Count == 1)
                TimerController.AddStartTimer(CountdownTimerName, 1f, 1f, true, CountDown);
        }
    }

    /// <summary>Ends the source's effect now.</summary>
    public static void RemoveStatusEffect(StatusSource statusSource)
    {
        s_secondsRemaining.Remove(statusSource);
        statusEffectsBeingCountedDown.Remove(statusSource);
        if (statusEffectsBeingCountedDown.Count == 0)
            TimerController.StopAndUnsubscribe(CountdownTimerName, CountDown);
    }

    public static bool IsStatusEffectActive(StatusSource statusSource)
    {
        return s_secondsRemaining.ContainsKey(statusSource);
    }

    /// <summary>A new game: no effect active.</summary>
    public static void ResetAll()
    {
        s_secondsRemaining.Clear();
        statusEffectsBeingCountedDown.Clear();
        TimerController.StopAndUnsubscribe(CountdownTimerName, CountDown);
    }

    static void CountDown()
    {
        foreach (StatusSource statusSource in new List<StatusSource>(statusEffectsBeingCountedDown))
        {
            float seconds = s_secondsRemaining[statusSource] - 1f;
            if (seconds <= 0f)
                RemoveStatusEffect(statusSource);
            else
                s_secondsRemaining[statusSource] = seconds;
        }
    }
}
