/*
 * Holds the single active buff in a static field and keeps the player's stats in line with it. A
 * repeating one-second timer calls PassTimeSeconds, which lowers the remaining time and runs
 * UpdateState; PassTime does the same for the gap since a resume time. UpdateState drops the buff
 * and its BuffStat modifiers once time runs out, otherwise reapplies its stat, then raises
 * OnBuffStateUpdated. SetBuffEffect replaces the buff and applies it at once; RemoveBuffEffect
 * zeroes its time and runs UpdateState to clear it.
 */
using UnityEngine;
using System;


public class BuffEventController : M8.SingletonBehaviour<BuffEventController>
{
    public Action OnBuffStateUpdated;
    /// <summary>
    /// Static, so readers such as BuffDisplayCountdown reach it without an instance; null means no
    /// buff.
    /// </summary>
    public static BuffStatusEffect currentBuffStatusEffect;

    protected override void OnInstanceInit()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Awake()
    {
        TimerController.AddStartTimer("BuffEventCheck", 1f, 1f, true, UpdateTimer);
        // Runs once at start so stats and listeners match any buff already set.
        UpdateState();
    }

    private void UpdateState()
    {
        // A buff at zero or below is dropped and every BuffStat modifier removed before the apply
        // step can see it.
        if (currentBuffStatusEffect != null && currentBuffStatusEffect.remainingTimeToBeActive <= 0)
        {
            currentBuffStatusEffect.GetWeightedBuffStatusEffect();
            StatController.RemoveAllStatModifiersForOrigin(StatAdderHelper.StatAdderHelperSources.BuffStat);
            currentBuffStatusEffect = null;
        }

        if (currentBuffStatusEffect != null)
        {
            WeightedBuffStatusEffect weightedBuffStatusEffect = currentBuffStatusEffect.GetWeightedBuffStatusEffect();
            StatController.StatConfig statConfig = StatController.GetStatConfigForStat(weightedBuffStatusEffect.statToAffect);

            float amountToAffect = weightedBuffStatusEffect.amountToAffect;

            // Stats with no config or a percent config hold the amount as a fraction and pass it
            // scaled: 0.05 becomes 5. Other stats pass the raw amount.
            if (statConfig == null)
            {
                amountToAffect *= 100;
            }
            else if (statConfig.isPercent == true)
            {
                amountToAffect *= 100;
            }
            StatController.UpdatePlayerStat(weightedBuffStatusEffect.statToAffect, StatAdderHelper.StatAdderHelperSources.BuffStat, amountToAffect);
        }
        if (OnBuffStateUpdated != null)
        {
            OnBuffStateUpdated();
        }
    }

    private void UpdateTimer()
    {
        // Any season other than Buff ends the current buff on the next tick.
        if (EventController.ACTIVE_SEASON != SpecialEvent.Buff)
        {
            RemoveBuffEffect();
        }

        PassTimeSeconds(1);
    }

    public void PassTime(DateTime lastResume)
    {
        int diffSeconds = 0;
        DateTime currentTime = UnbiasedTime.Instance.UtcNow();

        if (currentTime > lastResume)
        {
            // The cast truncates: a gap of 90.7 seconds passes 90. A resume time in the future
            // passes no time.
            diffSeconds = (int)currentTime.Subtract(lastResume).TotalSeconds;
            PassTimeSeconds(diffSeconds);
        }
    }

    private void PassTimeSeconds(long seconds)
    {
        if (currentBuffStatusEffect != null)
        {
            // The value can go below zero, e.g. 5 minus 90 is -85; UpdateState treats any value at
            // or below zero as expired.
            currentBuffStatusEffect.remainingTimeToBeActive -= seconds;
        }
        UpdateState();
    }

    public bool IsCurrentBuffStatusValid()
    {
        if (currentBuffStatusEffect == null)
        {
            return false;
        }

        if (currentBuffStatusEffect.remainingTimeToBeActive > 0)
        {
            return true;
        }
        return false;
    }

    public void SetBuffEffect(BuffStatusEffect buffStatusEffect)
    {
        currentBuffStatusEffect = buffStatusEffect;

        WeightedBuffStatusEffect weightedBuffStatusEffect = buffStatusEffect.GetWeightedBuffStatusEffect();
        // Old modifiers are cleared first so only the new buff's stat carries the BuffStat origin.
        StatController.RemoveAllStatModifiersForOrigin(StatAdderHelper.StatAdderHelperSources.BuffStat);

        float amountToAffect = weightedBuffStatusEffect.amountToAffect;
        StatController.StatConfig statConfig = StatController.GetStatConfigForStat(weightedBuffStatusEffect.statToAffect);

        if (statConfig == null)
        {
            amountToAffect *= 100;
        }
        else if (statConfig.isPercent == true)
        {
            amountToAffect *= 100;
        }
        StatController.UpdatePlayerStat(weightedBuffStatusEffect.statToAffect, StatAdderHelper.StatAdderHelperSources.BuffStat, amountToAffect);

        if (OnBuffStateUpdated != null)
        {
            OnBuffStateUpdated();
        }
    }

    public void RemoveBuffEffect()
    {
        if (currentBuffStatusEffect != null)
        {
            // Zero sends UpdateState into its expiry branch.
            currentBuffStatusEffect.remainingTimeToBeActive = 0;
            UpdateState();
        }
    }

    public void SetBuffEffect(WeightedBuffStatusEffect weightedBuffStatusEffect)
    {
        // The wrapper gets half the configured duration, as set in its constructor.
        var newStatusEffect = new BuffStatusEffect(weightedBuffStatusEffect);
        SetBuffEffect(newStatusEffect);
    }
}
