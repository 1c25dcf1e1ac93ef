using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A timed power the player collects, equips in a slot and uses from the HUD. A use takes it from
/// Ready to InUse for its duration, then OnCoolDown for its cooldown (whole seconds, counted down
/// once a second), then Ready again; the steps run on the frame loop through TimerController.
/// Copies of it (Quantity) unlock it and pay for its levels; artifacts add BoostedLevel on top of
/// its level when it can scale with them. Subclasses set the level table and what a use does.
/// </summary>
public class Ability
{
    public enum AbilityState
    {
        Ready,
        InUse,
        OnCoolDown
    }

    /// <summary>Where the icons are under Resources: the prefix and the ability type name.</summary>
    public const string AbilityIconPathPrefix = "Abilities/Icons/";

    // The reasons a use fails, as localisation terms (UIAbilityButton shows them).
    public const string FAIL_LOCKED_TERM = "ABILITY/LOCKED";
    public const string FAIL_IN_USE_TERM = "ABILITY/IN_USE";
    public const string FAIL_ON_COOLDOWN_TERM = "ABILITY/ON_COOLDOWN";

    static int s_instanceCount;

    /// <summary>Raised with the old and the new state on every change of state.</summary>
    public event Action<AbilityState, AbilityState> OnAbilityStateChange;
    public event Action OnAbilityIconUpdate;
    public event Action OnAbilityUnlock;
    /// <summary>Raised with the old and the new stack count.</summary>
    public event Action<int, int> OnStackableLevelChange;
    /// <summary>Raised with the seconds taken off the cooldown.</summary>
    public event Action<int> OnAbilityCooldownReduced;
    /// <summary>Raised with the reason (a localisation term) when a use is refused.</summary>
    public event Action<string> OnAbilityActivateFail;
    /// <summary>Raised with the old and the new fill (0 to 1) of a progress-bar ability.</summary>
    public event Action<float, float> OnPercentFillLevelChange;

    readonly string m_durationTimerName;
    readonly string m_coolDownTimerName;

    Sprite m_abilityIcon;
    int m_quantity;
    int m_stackableUsageLevel;
    float m_fillPercentLevel;
    int m_maxLevel;

    public Ability(int baseCoolDownDuration, AbilityType abilityTypeToSet)
    {
        CurrentAbility = abilityTypeToSet;
        BaseCoolDownDuration = baseCoolDownDuration;
        CurrentAbilityState = AbilityState.Ready;
        Rarity = Rarity.Common;
        AbilityLevelCollection = new Dictionary<int, AbilityLevelStruct>();

        // Each instance has its own timers, so an ability made again (a new game) never shares
        // the timers of the one it replaces.
        s_instanceCount++;
        m_durationTimerName = "Ability/" + abilityTypeToSet + "/" + s_instanceCount + "/Duration";
        m_coolDownTimerName = "Ability/" + abilityTypeToSet + "/" + s_instanceCount + "/CoolDown";

        m_abilityIcon = Resources.Load<Sprite>(AbilityIconPathPrefix + abilityTypeToSet);
        PopulateLocalization();
    }

    public AbilityType CurrentAbility { get; private set; }

    public AbilityState CurrentAbilityState { get; private set; }

    /// <summary>The cooldown in seconds when the level table gives none.</summary>
    public int BaseCoolDownDuration { get; private set; }

    /// <summary>Seconds of cooldown left; 0 unless OnCoolDown.</summary>
    public int CoolDown { get; private set; }

    /// <summary>Seconds in use when the level table gives no Duration.</summary>
    public float Duration { get; set; }

    public float BaseDuration { get; set; }

    public Rarity Rarity { get; set; }

    public string NameTerm { get; private set; }

    public string DescriptionTerm { get; private set; }

    public string AbilityName
    {
        get { return I2.Loc.ScriptLocalization.Get(NameTerm); }
    }

    public string AbilityDescription
    {
        get { return I2.Loc.ScriptLocalization.Get(DescriptionTerm); }
    }

    public Sprite AbilityIcon
    {
        get { return m_abilityIcon; }
        set
        {
            m_abilityIcon = value;
            if (OnAbilityIconUpdate != null)
                OnAbilityIconUpdate();
        }
    }

    /// <summary>Stats and upgrade amounts by level (1 up).</summary>
    public Dictionary<int, AbilityLevelStruct> AbilityLevelCollection { get; set; }

    /// <summary>Whether artifacts' BoostedLevel adds to this ability's level.</summary>
    public bool bCanScaleWithArtifacts;

    /// <summary>The most a stat may reach at a level above the max level (reached only by boosts).</summary>
    public Dictionary<AbilityStatType, float> MaxBoostedScalingTable;

    /// <summary>0 while locked, then 1 up to MaxLevel.</summary>
    public int Level { get; private set; }

    /// <summary>The levels artifacts add (set by ArtifactController.RefreshAffectedStats).</summary>
    public int BoostedLevel { get; set; }

    public int MaxLevel
    {
        get { return m_maxLevel > 0 ? m_maxLevel : (AbilityLevelCollection.Count > 0 ? AbilityLevelCollection.Keys.Max() : 1); }
    }

    /// <summary>
    /// The copies held toward the next level. While locked, enough copies for level 1 unlock it
    /// and are used up.
    /// </summary>
    public int Quantity
    {
        get { return m_quantity; }
        set
        {
            m_quantity = Mathf.Max(0, value);
            if (Level == 0 && m_quantity > 0 && m_quantity >= NextLevelQuantityCost)
            {
                m_quantity -= NextLevelQuantityCost;
                UnlockAbility();
            }
        }
    }

    /// <summary>The copies the next level takes (level 1's amount while locked).</summary>
    public int NextLevelQuantityCost
    {
        get { return GetAbilityLevelStructForLevel(Level + 1).AmountToUpgrade; }
    }

    public bool IsNew { get; set; }

    public bool IsComingSoon { get; set; }

    public bool HideInUIUntilOwned { get; set; }

    public bool HideIfBeastAbilityUnlocked { get; set; }

    public bool IsStackableAbility { get; set; }

    public bool IsProgressBarAbility { get; set; }

    public int StackableUsageLevel
    {
        get { return m_stackableUsageLevel; }
        set
        {
            int old = m_stackableUsageLevel;
            m_stackableUsageLevel = value;
            if (old != value && OnStackableLevelChange != null)
                OnStackableLevelChange(old, value);
        }
    }

    /// <summary>How full a progress-bar ability is, 0 to 1.</summary>
    public float FillPercentLevel
    {
        get { return m_fillPercentLevel; }
        set
        {
            float old = m_fillPercentLevel;
            m_fillPercentLevel = value;
            if (old != value && OnPercentFillLevelChange != null)
                OnPercentFillLevelChange(old, value);
        }
    }

    /// <summary>True while artifacts raise this ability's level.</summary>
    public bool IsBoosted
    {
        get { return bCanScaleWithArtifacts && BoostedLevel > 0; }
    }

    /// <summary>Sets the terms of the ability's name and description from its type.</summary>
    public void PopulateLocalization()
    {
        NameTerm = "ABILITY/ABILITY_" + CurrentAbility.ToString().ToUpper();
        DescriptionTerm = NameTerm + "_DESC";
    }

    public void SetMaxLevel(int maxLevel)
    {
        m_maxLevel = maxLevel;
    }

    public bool IsUnlocked()
    {
        return Level > 0;
    }

    public bool IsMaxLevel()
    {
        return Level >= MaxLevel;
    }

    /// <summary>Unlocks the ability at level 1 (nothing when already unlocked).</summary>
    public void UnlockAbility()
    {
        if (Level > 0)
            return;

        Level = 1;
        IsNew = true;
        if (OnAbilityUnlock != null)
            OnAbilityUnlock();
    }

    public bool CanUpgrade()
    {
        return IsUnlocked() && !IsMaxLevel() && Quantity >= NextLevelQuantityCost;
    }

    /// <summary>Spends the next level's copies and goes up a level; false when it cannot.</summary>
    public bool UpgradeAbility()
    {
        if (!CanUpgrade())
            return false;

        m_quantity -= NextLevelQuantityCost;
        Level++;
        return true;
    }

    /// <summary>The level the stats come from: the level plus the artifacts' boost when it scales.</summary>
    public int GetCalculatedLevel()
    {
        if (!IsUnlocked())
            return 0;

        return Level + (bCanScaleWithArtifacts ? BoostedLevel : 0);
    }

    /// <summary>
    /// The level's row. Below the table it is the first row, in a gap the row below; past the
    /// table (boosted levels) each stat goes on by the step between the last two rows, so the
    /// potion's 105 at level 21 is 110 at 22; above the max level a stat stops at its
    /// MaxBoostedScalingTable value.
    /// </summary>
    public AbilityLevelStruct GetAbilityLevelStructForLevel(int level)
    {
        if (AbilityLevelCollection == null || AbilityLevelCollection.Count == 0)
            return new AbilityLevelStruct(new Dictionary<AbilityStatType, float>(), 0);

        AbilityLevelStruct row;
        if (!AbilityLevelCollection.TryGetValue(level, out row))
        {
            int lowest = AbilityLevelCollection.Keys.Min();
            int highest = AbilityLevelCollection.Keys.Max();
            if (level < lowest)
                row = AbilityLevelCollection[lowest];
            else if (level > highest)
                row = ExtrapolateRow(level, highest);
            else
                row = AbilityLevelCollection[AbilityLevelCollection.Keys.Where(k => k < level).Max()];
        }

        if (level > MaxLevel && MaxBoostedScalingTable != null)
            row = CapRow(row);

        return row;
    }

    /// <summary>The stat's value at the calculated level, 0 when the table does not give it.</summary>
    public float GetAbilityStatTypeValue(AbilityStatType statType)
    {
        float value;
        var stats = GetAbilityLevelStructForLevel(GetCalculatedLevel()).AbilityStat;
        if (stats != null && stats.TryGetValue(statType, out value))
            return value;

        return 0f;
    }

    /// <summary>Seconds in use: the level's Duration stat, else Duration.</summary>
    public float GetCurrentDuration()
    {
        float value;
        var stats = GetAbilityLevelStructForLevel(GetCalculatedLevel()).AbilityStat;
        if (stats != null && stats.TryGetValue(AbilityStatType.Duration, out value))
            return value;

        return Duration;
    }

    /// <summary>Seconds of cooldown: the level's ReloadCoolDownSeconds stat, else the base cooldown.</summary>
    public int GetCoolDownDuration()
    {
        float value;
        var stats = GetAbilityLevelStructForLevel(GetCalculatedLevel()).AbilityStat;
        if (stats != null && stats.TryGetValue(AbilityStatType.ReloadCoolDownSeconds, out value))
            return Mathf.RoundToInt(value);

        return BaseCoolDownDuration;
    }

    /// <summary>
    /// Uses the ability: it must be unlocked and, unless forced, Ready (a forced use starts over
    /// even while in use or cooling down). True when it went into use; otherwise the reason is
    /// raised through OnAbilityActivateFail.
    /// </summary>
    public virtual bool ActivateAbility(bool force = false)
    {
        if (!IsUnlocked())
        {
            RaiseFailureEvent(FAIL_LOCKED_TERM);
            return false;
        }

        if (CurrentAbilityState != AbilityState.Ready && !force)
        {
            RaiseFailureEvent(CurrentAbilityState == AbilityState.InUse ? FAIL_IN_USE_TERM : FAIL_ON_COOLDOWN_TERM);
            return false;
        }

        StopTimers();
        CoolDown = 0;
        SetState(AbilityState.InUse);
        TimerController.AddStartTimer(m_durationTimerName, GetCurrentDuration(), 0f, false, EndAbilityDuration);
        return true;
    }

    /// <summary>Ends the use now: an ability in use goes on cooldown.</summary>
    public void EndAbilityDuration()
    {
        if (CurrentAbilityState != AbilityState.InUse)
            return;

        StartCoolDown(GetCoolDownDuration());
    }

    /// <summary>Puts the ability on cooldown for the seconds given (0 makes it ready at once).</summary>
    public void StartCoolDown(int seconds)
    {
        StopTimers();
        CoolDown = Mathf.Max(0, seconds);
        SetState(AbilityState.OnCoolDown);
        if (CoolDown > 0)
            TimerController.AddStartTimer(m_coolDownTimerName, 1f, 1f, true, TickCoolDown);
        else
            RefreshCooldown();
    }

    /// <summary>Ends the cooldown now: an ability on cooldown becomes ready.</summary>
    public void RefreshCooldown()
    {
        if (CurrentAbilityState != AbilityState.OnCoolDown)
            return;

        StopTimers();
        CoolDown = 0;
        SetState(AbilityState.Ready);
    }

    public void ReduceCoolDownBySeconds(int seconds)
    {
        if (CurrentAbilityState != AbilityState.OnCoolDown || seconds <= 0)
            return;

        CoolDown -= seconds;
        if (OnAbilityCooldownReduced != null)
            OnAbilityCooldownReduced(seconds);

        if (CoolDown <= 0)
            RefreshCooldown();
    }

    /// <summary>Stops the ability's timers, leaving its state as it is.</summary>
    public void StopTimers()
    {
        TimerController.StopAndUnsubscribe(m_durationTimerName, EndAbilityDuration);
        TimerController.StopAndUnsubscribe(m_coolDownTimerName, TickCoolDown);
    }

    /// <summary>The ability's progress for the save.</summary>
    public AbilityContainerStruct ToContainer()
    {
        AbilityContainerStruct container = new AbilityContainerStruct();
        container.abilityType = CurrentAbility;
        container.level = Level;
        container.quantity = m_quantity;
        container.isNew = IsNew;
        container.stackableUsageLevel = StackableUsageLevel;
        container.fillPercentLevel = FillPercentLevel;
        return container;
    }

    /// <summary>Takes back the progress saved by ToContainer.</summary>
    public void RestoreFromContainer(AbilityContainerStruct container)
    {
        Level = Mathf.Max(0, container.level);
        m_quantity = Mathf.Max(0, container.quantity);
        IsNew = container.isNew;
        StackableUsageLevel = container.stackableUsageLevel;
        FillPercentLevel = container.fillPercentLevel;
    }

    protected void RaiseFailureEvent(string term)
    {
        if (OnAbilityActivateFail != null)
            OnAbilityActivateFail(term);
    }

    void TickCoolDown()
    {
        CoolDown--;
        if (CoolDown <= 0)
            RefreshCooldown();
    }

    void SetState(AbilityState newState)
    {
        AbilityState oldState = CurrentAbilityState;
        if (oldState == newState)
            return;

        CurrentAbilityState = newState;
        if (OnAbilityStateChange != null)
            OnAbilityStateChange(oldState, newState);
    }

    AbilityLevelStruct ExtrapolateRow(int level, int highest)
    {
        AbilityLevelStruct last = AbilityLevelCollection[highest];
        AbilityLevelStruct previous;
        bool hasPrevious = AbilityLevelCollection.TryGetValue(highest - 1, out previous);
        var stats = new Dictionary<AbilityStatType, float>();
        foreach (KeyValuePair<AbilityStatType, float> pair in last.AbilityStat)
        {
            float step = 0f;
            float previousValue;
            if (hasPrevious && previous.AbilityStat != null && previous.AbilityStat.TryGetValue(pair.Key, out previousValue))
                step = pair.Value - previousValue;
            stats[pair.Key] = pair.Value + step * (level - highest);
        }

        return new AbilityLevelStruct(stats, last.AmountToUpgrade);
    }

    AbilityLevelStruct CapRow(AbilityLevelStruct row)
    {
        var stats = new Dictionary<AbilityStatType, float>(row.AbilityStat);
        foreach (KeyValuePair<AbilityStatType, float> cap in MaxBoostedScalingTable)
        {
            float value;
            if (stats.TryGetValue(cap.Key, out value) && value > cap.Value)
                stats[cap.Key] = cap.Value;
        }

        return new AbilityLevelStruct(stats, row.AmountToUpgrade);
    }

    // Gas compressor
    /// <summary>The gas block a progress-bar ability's tank is being filled with.</summary>
    public BlockIndex currentBlockFilledWith;

    // save
    /// <summary>True while a gas compressor's tank holds compressed gas (saved).</summary>
    public bool HasGasCompressed;
}
