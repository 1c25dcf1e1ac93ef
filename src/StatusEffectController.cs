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

    // save
    /// <summary>One saved status effect: its source, the seconds it has left and whether they count down.</summary>
    [System.Serializable]
    public class StatusEffectData
    {
        public StatusSource source;
        public float secondsRemaining;
        public bool countDown;
    }

    /// <summary>The active effects, for the save.</summary>
    public static List<StatusEffectData> Serialize()
    {
        List<StatusEffectData> list = new List<StatusEffectData>();
        foreach (KeyValuePair<StatusSource, float> pair in s_secondsRemaining)
        {
            list.Add(new StatusEffectData
            {
                source = pair.Key,
                secondsRemaining = pair.Value,
                countDown = statusEffectsBeingCountedDown.Contains(pair.Key)
            });
        }
        return list;
    }

    /// <summary>Puts the saved effects back (replacing the active ones).</summary>
    public static void Deserialize(List<StatusEffectData> list)
    {
        ResetAll();
        if (list == null)
            return;
        foreach (StatusEffectData data in list)
            SetStatusEffect(data.source, data.secondsRemaining, data.countDown);
    }

    /// <summary>The saved effects' contribution to the save hash.</summary>
    public static string GetHashString(List<StatusEffectData> list)
    {
        string hash = "";
        if (list == null)
            return hash;
        foreach (StatusEffectData data in list)
            hash += data.source.ToString() + data.secondsRemaining.ToString() + data.countDown.ToString();
        return hash;
    }
}
