/*
 * Keeps the player's artifact inventory and decides which artifacts are equipped, within a slot
 * limit. It also turns the equipped artifacts' ability and skill boosts into game state. Any
 * equip, unequip or trash raises OnArtifactChange, which init wires to RefreshAffectedStats, so
 * every artifact boost is rebuilt from scratch each time. Saving writes parallel per-artifact
 * arrays of seed, state, power, roll version and flags; loading rebuilds each artifact by
 * rerolling from its seed, then defers the boost refresh until the skill controller and main scene
 * exist. Dust costs and gains come from a capped power curve cached per level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ArtifactController : M8.SingletonBehaviour<ArtifactController>
{
    /// <summary>
    /// Pairs a boost type with an amount; T is limited to value types.
    /// </summary>
    public struct ArtifactBoostData<T> where T : struct
    {
        public T boostType;
        public int amount;
    }

    /// <summary>
    /// Origin key for stat modifiers, so every artifact-sourced modifier can be removed in one call
    /// before boosts are reapplied.
    /// </summary>
    public enum ArtifactStatSource
    {
        Artifact
    }

    /// <summary>
    /// Base slot count that numArtifactSlots adds purchased and special slots to.
    /// </summary>
    public const int DEFAULT_NUM_SLOTS = 3;

    public const int MAX_NUM_SLOTS = 10;

    /// <summary>
    /// Inventory cap checked in AddNewArtifact.
    /// </summary>
    public const int MAX_ARTIFACT_COUNT = 100;

    public ArtifactDisplayData[] artifactDisplayData;

    private List<ArtifactData> m_artifacts = new List<ArtifactData>();

    /// <summary>
    /// Unscaled time of the last dupe sound and indicator, used to play them at most once per
    /// second.
    /// </summary>
    private float m_lastTrashTime;

    /// <summary>
    /// Special slots keyed by origin; only entries with a true value add to numArtifactSlots.
    /// </summary>
    private Dictionary<AbilityController.OriginSlot, bool> AdditionalSlotsUnlocked = new Dictionary<AbilityController.OriginSlot, bool>();

    /// <summary>
    /// Per-level caches for the dust curves below; ClearArtifactCostCache empties them so new
    /// balance values take effect.
    /// </summary>
    private Dictionary<int, int> m_artifactUpgradeCosts = new Dictionary<int, int>();

    private Dictionary<int, int> m_artifactRerollCosts = new Dictionary<int, int>();

    private Dictionary<int, int> m_artifactTrashGains = new Dictionary<int, int>();

    public int artifactSlotsUnlocked { get; private set; }

    public bool hasNewArtifact { get; private set; }

    /// <summary>
    /// Only special slots with a true value count.
    /// </summary>
    public int numArtifactSlots => DEFAULT_NUM_SLOTS + artifactSlotsUnlocked + GetNumSpecialSlotsUnlocked();

    public event System.Action OnArtifactChange;

    public event System.Action OnArtifactNewChange;

    protected override void OnInstanceInit()
    {
        base.OnInstanceInit();
        artifactSlotsUnlocked = 0;
        // Every OnArtifactChange now recomputes all artifact boosts.
        OnArtifactChange += RefreshAffectedStats;
    }

    public void _debugAddArtifact()
    {
        // Adds a freshly rolled power-level-1 artifact.
        AddNewArtifact(GenerateNewArtifact(1));
    }

    public ArtifactData GenerateNewArtifact(int p_powerlevel)
    {
        ArtifactData artifactData = new ArtifactData();
        artifactData.SetBasePowerLevel(p_powerlevel);
        // The stats come from a random seed; only that seed is saved, and Deserialize rerolls the
        // same stats from it.
        artifactData.RollArtifactStats(Random.Range(0, int.MaxValue));
        artifactData.isNew = true;
        return artifactData;
    }

    public void AddNewArtifact(ArtifactData p_data)
    {
        // Artifacts beyond MAX_ARTIFACT_COUNT are silently dropped.
        if (m_artifacts.Count >= MAX_ARTIFACT_COUNT)
        {
            return;
        }

        m_artifacts.Add(p_data);
        // Adding does not raise OnArtifactChange; it only updates the new-artifact flag, whose
        // event fires if this is the first new artifact.
        CheckForNewStatus();
    }

    /// <summary>
    /// Sets hasNewArtifact to whether any artifact is flagged new, and raises OnArtifactNewChange
    /// only when that value changes, e.g. false to true on the first new artifact, true to false
    /// once none remain.
    /// </summary>
    public void CheckForNewStatus()
    {
        bool hadNewArtifact = hasNewArtifact;
        for (int i = 0; i < m_artifacts.Count; i++)
        {
            if (m_artifacts[i].isNew)
            {
                hasNewArtifact = true;
                if (!hadNewArtifact && this.OnArtifactNewChange != null)
                {
                    this.OnArtifactNewChange();
                }

                return;
            }
        }

        hasNewArtifact = false;
        if (hasNewArtifact != hadNewArtifact && this.OnArtifactNewChange != null)
        {
            this.OnArtifactNewChange();
        }
    }

    public void SortArtifacts()
    {
        for (int i = 0; i < m_artifacts.Count; i++)
        {
            // Stores each artifact's current position so equal-ranked artifacts can still be
            // ordered.
            m_artifacts[i].originalListIndex = i;
        }

        // Order: equipped before unequipped, then new before seen, then higher base power first,
        // then higher previous index first; for example, two unequipped, seen artifacts of equal
        // power at indices 2 and 5 end with 5 ahead of 2.
        m_artifacts.Sort((ArtifactData x, ArtifactData y) =>
        {
            bool xEquipped = x.currState == ArtifactData.STATE_EQUIPPED;
            bool yEquipped = y.currState == ArtifactData.STATE_EQUIPPED;
            if (xEquipped != yEquipped)
            {
                if (!yEquipped)
                {
                    return -1;
                }

                return 1;
            }

            if (x.isNew && !y.isNew)
            {
                return -1;
            }

            if (y.isNew && !x.isNew)
            {
                return 1;
            }

            if (x.basePowerLevel != y.basePowerLevel)
            {
                if (x.basePowerLevel <= y.basePowerLevel)
                {
                    return 1;
                }

                return -1;
            }

            if (x.originalListIndex <= y.originalListIndex)
            {
                return 1;
            }

            return -1;
        });
    }

    public List<ArtifactData> GetAllArtifacts()
    {
        // Returns the controller's own list, so a caller's changes alter the inventory directly.
        return m_artifacts;
    }

    public List<ArtifactData> GetActiveArtifacts()
    {
        // Builds a new filtered list on each call.
        return m_artifacts.Where((ArtifactData artifact) => artifact.currState == ArtifactData.STATE_EQUIPPED).ToList();
    }

    public List<ArtifactData> GetInactiveArtifacts()
    {
        return m_artifacts.Where((ArtifactData artifact) => artifact.currState == ArtifactData.STATE_UNEQUIPPED).ToList();
    }

    public bool EquipArtifact(ArtifactData p_data)
    {
        if (p_data.currState == ArtifactData.STATE_EQUIPPED)
        {
            return false;
        }

        // Equips only while a slot is free; with 3 default slots, nothing purchased and 3 already
        // equipped, this returns false.
        if (GetActiveArtifacts().Count < numArtifactSlots)
        {
            p_data.currState = ArtifactData.STATE_EQUIPPED;
            if (OnArtifactChange != null)
            {
                OnArtifactChange();
            }

            return true;
        }

        return false;
    }

    public bool UnequipArtifact(ArtifactData p_data)
    {
        if (p_data.currState == ArtifactData.STATE_UNEQUIPPED)
        {
            return false;
        }

        p_data.currState = ArtifactData.STATE_UNEQUIPPED;
        if (OnArtifactChange != null)
        {
            OnArtifactChange();
        }

        return true;
    }

    /// <summary>
    /// Does not check locked or equipped state itself; TrashAllUnlocked does that filtering.
    /// </summary>
    public bool TrashArtifact(ArtifactData p_data, bool supressCallback = false)
    {
        if (m_artifacts.Contains(p_data))
        {
            m_artifacts.Remove(p_data);
            // Suppressed for bulk trashing so boosts are rebuilt once rather than per artifact.
            if (!supressCallback)
            {
                if (this.OnArtifactChange != null)
                {
                    this.OnArtifactChange();
                }
            }

            bool isDuped = false;
            if (StatController.CalculatedStats[Stat.ArtifactTrashDupeChance] > 0.0)
            {
                // The stat is a percentage: a value of 25 gives 0.25, so a roll of 0.25 or less
                // doubles the dust award.
                double dupeChance = StatController.CalculatedStats[Stat.ArtifactTrashDupeChance] / 100.0;
                if (ResourceManager.rand.NextDouble() <= dupeChance)
                {
                    isDuped = true;
                }
            }

            ArtifactDust.Award(isDuped ? (p_data.TrashDustGain * 2) : p_data.TrashDustGain);
            if (isDuped)
            {
                RecordsController.IncrementRecord(Record.ArtifactTrashDupes);
                // Throttles the sound and indicator to at most once per second of unscaled time
                // during rapid trashing.
                if (Time.unscaledTime - m_lastTrashTime > 1f)
                {
                    m_lastTrashTime = Time.unscaledTime;
                    AudioManager.Play(ResourceManager.AudioLabel.FurnaceDupe);
                    ResourceManager.imagePulse.ShowIndicatorSprite(SkillController.GetSkillData(SkillType.ArtifactTrashDuping).skillIcon);
                }
            }

            return true;
        }

        return false;
    }

    public void TrashAllUnlocked()
    {
        // Candidates are collected first because TrashArtifact removes from m_artifacts, which
        // cannot change while it is being walked.
        List<ArtifactData> toTrash = new List<ArtifactData>();
        for (int i = 0; i < m_artifacts.Count; i++)
        {
            if (!m_artifacts[i].isLocked && m_artifacts[i].currState != ArtifactData.STATE_EQUIPPED)
            {
                toTrash.Add(m_artifacts[i]);
            }
        }

        foreach (ArtifactData artifact in toTrash)
        {
            TrashArtifact(artifact, supressCallback: true);
        }

        // Trashed artifacts may have been the only new ones, so the flag is rechecked before one
        // combined change event.
        CheckForNewStatus();
        if (this.OnArtifactChange != null)
        {
            this.OnArtifactChange();
        }
    }

    /// <summary>
    /// Zeroes every ability and skill boost and removes artifact stat modifiers, then sums boosts
    /// over equipped artifacts and reapplies them, ending with a PPS update.
    /// </summary>
    public void RefreshAffectedStats()
    {
        foreach (KeyValuePair<AbilityType, Ability> item in AbilityController.AbilityCollection)
        {
            item.Value.BoostedLevel = 0;
        }

        int length = System.Enum.GetValues(typeof(SkillType)).Length;
        for (int i = 0; i < length; i++)
        {
            // Each SkillType is reset by casting indices 0 to count minus 1.
            SkillController.Instance.ModifySkillBoost((SkillType)i, 0);
        }

        StatController.RemoveAllStatModifiersForOrigin(ArtifactStatSource.Artifact);
        Dictionary<Stat, int> statBoosts = new Dictionary<Stat, int>();
        Dictionary<AbilityType, int> abilityBoosts = new Dictionary<AbilityType, int>();
        Dictionary<SkillType, int> skillBoosts = new Dictionary<SkillType, int>();
        int totalPowerLevel = 0;
        for (int k = 0; k < m_artifacts.Count; k++)
        {
            ArtifactData artifactData = m_artifacts[k];
            if (artifactData.currState == ArtifactData.STATE_EQUIPPED)
            {
                // Boosts from several equipped artifacts add up per key.
                AggregateDict(abilityBoosts, artifactData.abilityBoost);
                AggregateDict(skillBoosts, artifactData.skillBoostDict);
                totalPowerLevel += artifactData.basePowerLevel;
            }
        }

        int totalBoost = 0;
        foreach (SkillType skillType in skillBoosts.Keys)
        {
            totalBoost += skillBoosts[skillType];
        }

        foreach (AbilityType abilityType in abilityBoosts.Keys)
        {
            totalBoost += abilityBoosts[abilityType];
        }

        // The summed boosts may not exceed the summed base power of equipped artifacts; for
        // example, equipped powers 5 and 3 allow a total of 8 but not 9. On failure the detection
        // hook runs and nothing is reapplied, leaving all artifact boosts at zero.
        if (totalBoost > totalPowerLevel)
        {
            FentetixCheatCore.OnHackingDetected("");
            return;
        }

        foreach (KeyValuePair<SkillType, int> skillBoost in skillBoosts)
        {
            SkillController.Instance.ModifySkillBoost(skillBoost.Key, skillBoost.Value);
        }

        // Runs after all skill boosts are set so the refresh sees the final values.
        SkillController.Instance.FullSkillRefresh();
        foreach (KeyValuePair<Stat, int> statBoost in statBoosts)
        {
            StatController.UpdatePlayerStat(statBoost.Key, ArtifactStatSource.Artifact, statBoost.Value);
        }

        foreach (KeyValuePair<AbilityType, int> abilityBoost in abilityBoosts)
        {
            // Ability types missing from the collection are skipped instead of indexed.
            if (AbilityController.AbilityCollection.ContainsKey(abilityBoost.Key))
            {
                AbilityController.AbilityCollection[abilityBoost.Key].BoostedLevel = abilityBoost.Value;
            }
        }

        GameData.updatePPS();
    }

    /// <summary>
    /// Marks the origin slot as unlocked; a slot already present keeps its value.
    /// </summary>
    public void AddArtifactSlot(AbilityController.OriginSlot originSlot, bool shouldUpdateUI = true)
    {
        if (!AdditionalSlotsUnlocked.ContainsKey(originSlot))
        {
            AdditionalSlotsUnlocked.Add(originSlot, value: true);
        }
    }

    public void RemoveArtifactSlot(AbilityController.OriginSlot originSlot, bool shouldUpdateUI = true)
    {
        if (AdditionalSlotsUnlocked.ContainsKey(originSlot))
        {
            AdditionalSlotsUnlocked.Remove(originSlot);
        }
    }

    public void ResetArtifactSlots()
    {
        AdditionalSlotsUnlocked.Clear();
    }

    public bool IsSpecialSlotUnlocked(AbilityController.OriginSlot originSlot)
    {
        // Requires both an entry and a true value.
        if (AdditionalSlotsUnlocked.ContainsKey(originSlot) && AdditionalSlotsUnlocked[originSlot])
        {
            return true;
        }

        return false;
    }

    public int GetNumSpecialSlotsUnlocked()
    {
        int count = 0;
        foreach (bool value in AdditionalSlotsUnlocked.Values)
        {
            if (value)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Clears the inventory, purchased slots and special slots.
    /// </summary>
    public void ResetAll()
    {
        m_artifacts.Clear();
        artifactSlotsUnlocked = 0;
        ResetArtifactSlots();
    }

    public void RestoreArtifactSlots(int numSlots)
    {
        // Caps purchased slots at 7, so default plus purchased slots reach at most 10, which is
        // MAX_NUM_SLOTS; special slots add on top.
        artifactSlotsUnlocked = Mathf.Min(numSlots, 7);
    }

    /// <summary>
    /// The Serialize arrays share list order, so index i in each array describes the same artifact;
    /// they must be taken without reordering the list in between.
    /// </summary>
    public int[] SerializeArtifactSeeds()
    {
        List<int> seeds = new List<int>();
        for (int i = 0; i < m_artifacts.Count; i++)
        {
            seeds.Add(m_artifacts[i].randomSeedValue);
        }

        return seeds.ToArray();
    }

    public int[] SerializeArtifactStates()
    {
        List<int> states = new List<int>();
        for (int i = 0; i < m_artifacts.Count; i++)
        {
            states.Add(m_artifacts[i].currState);
        }

        return states.ToArray();
    }

    public int[] SerializeArtifactPowerLevels()
    {
        List<int> powerLevels = new List<int>();
        for (int i = 0; i < m_artifacts.Count; i++)
        {
            powerLevels.Add(m_artifacts[i].basePowerLevel);
        }

        return powerLevels.ToArray();
    }

    public int[] SerializeArtifactRollVersions()
    {
        List<int> rollVersions = new List<int>();
        for (int i = 0; i < m_artifacts.Count; i++)
        {
            rollVersions.Add(m_artifacts[i].creationVersion);
        }

        return rollVersions.ToArray();
    }

    public bool[] SerializeArtifactNew()
    {
        bool[] newFlags = new bool[m_artifacts.Count];
        for (int i = 0; i < m_artifacts.Count; i++)
        {
            newFlags[i] = m_artifacts[i].isNew;
        }

        return newFlags;
    }

    public bool[] SerializeArtifactLocked()
    {
        bool[] lockedFlags = new bool[m_artifacts.Count];
        for (int i = 0; i < m_artifacts.Count; i++)
        {
            lockedFlags[i] = m_artifacts[i].isLocked;
        }

        return lockedFlags;
    }

    public void Deserialize(int[] powers, int[] states, int[] seeds, int numSlots, List<AbilitySlotStruct> additionalSlots, bool[] newArr, int[] createVersions, bool[] lockedArr)
    {
        // Special slots below are added to any entries already present.
        artifactSlotsUnlocked = numSlots;
        if (additionalSlots != null)
        {
            for (int i = 0; i < additionalSlots.Count; i++)
            {
                if (additionalSlots[i].IsUnlocked)
                {
                    AddArtifactSlot(additionalSlots[i].originSlot, shouldUpdateUI: false);
                }
            }
        }
        // Uses the longest array so no saved entry is lost; shorter arrays fall back to defaults:
        // power 1, unequipped, current roll version, a fresh random seed, not new, not locked.
        int artifactCount = (new List<int>
        {
            powers.Length,
            states.Length,
            seeds.Length,
            newArr.Length,
            createVersions.Length,
            lockedArr.Length
        }).Max();
        m_artifacts.Clear();
        for (int j = 0; j < artifactCount; j++)
        {
            ArtifactData artifactData = new ArtifactData();
            artifactData.SetBasePowerLevel((j < powers.Length) ? powers[j] : 1);
            artifactData.currState = ((j < states.Length) ? states[j] : ArtifactData.STATE_UNEQUIPPED);
            artifactData.SetCreationVersion((j < createVersions.Length) ? createVersions[j] : ArtifactData.CURRENT_ROLL_VERSION);
            artifactData.RollArtifactStats((j < seeds.Length) ? seeds[j] : Random.Range(0, int.MaxValue));
            artifactData.isNew = ((j < newArr.Length) ? newArr[j] : false);
            artifactData.isLocked = ((j < lockedArr.Length) ? lockedArr[j] : false);
            m_artifacts.Add(artifactData);
        }

        // Boosts cannot be applied yet because they depend on other controllers, so the refresh is
        // deferred.
        StartCoroutine(WaitControllersInit(powers, states, seeds, newArr, createVersions));
    }

    public List<AbilitySlotStruct> SerializeArtifactSlots()
    {
        List<AbilitySlotStruct> slots = new List<AbilitySlotStruct>();
        foreach (KeyValuePair<AbilityController.OriginSlot, bool> slot in AdditionalSlotsUnlocked)
        {
            AbilitySlotStruct abilitySlotStruct = new AbilitySlotStruct();
            abilitySlotStruct.originSlot = slot.Key;
            abilitySlotStruct.IsUnlocked = slot.Value;
            slots.Add(abilitySlotStruct);
        }

        return slots;
    }

    /// <summary>
    /// The cost is min(cap, max(1, floor(scalar * (level + offset) ^ exp))), computed once per
    /// level. With scalar 2, offset 1, exp 2 and level 3, that is floor(2 * 16) = 32, lowered to a
    /// cap of 20 if the cap is 20.
    /// </summary>
    public int GetRerollDustCost(int level)
    {
        if (!m_artifactRerollCosts.ContainsKey(level))
        {
            m_artifactRerollCosts[level] = System.Math.Min(GameBalance.gameBalance.ArtifactRerollCap, System.Math.Max(1, (int)System.Math.Floor(GameBalance.gameBalance.ArtifactRerollScalar * System.Math.Pow((double)level + GameBalance.gameBalance.ArtifactRerollOffset, GameBalance.gameBalance.ArtifactRerollExp))));
        }

        return m_artifactRerollCosts[level];
    }

    public int GetUpgradeDustCost(int level)
    {
        if (!m_artifactUpgradeCosts.ContainsKey(level))
        {
            m_artifactUpgradeCosts[level] = System.Math.Min(GameBalance.gameBalance.ArtifactUpgradeCap, System.Math.Max(1, (int)System.Math.Floor(GameBalance.gameBalance.ArtifactUpgradeScalar * System.Math.Pow((double)level + GameBalance.gameBalance.ArtifactUpgradeOffset, GameBalance.gameBalance.ArtifactUpgradeExp))));
        }

        return m_artifactUpgradeCosts[level];
    }

    /// <summary>
    /// The same capped curve, using the trash balance values.
    /// </summary>
    public int GetTrashDustGain(int level)
    {
        if (!m_artifactTrashGains.ContainsKey(level))
        {
            m_artifactTrashGains[level] = System.Math.Min(GameBalance.gameBalance.ArtifactTrashCap, System.Math.Max(1, (int)System.Math.Floor(GameBalance.gameBalance.ArtifactTrashScalar * System.Math.Pow((double)level + GameBalance.gameBalance.ArtifactTrashOffset, GameBalance.gameBalance.ArtifactTrashExp))));
        }

        return m_artifactTrashGains[level];
    }

    public void ClearArtifactCostCache()
    {
        m_artifactRerollCosts.Clear();
        m_artifactUpgradeCosts.Clear();
        m_artifactTrashGains.Clear();
    }

    /// <summary>
    /// Adds values per key into p_base; {A:2} merged with {A:3, B:1} gives {A:5, B:1}.
    /// </summary>
    private void AggregateDict<T>(Dictionary<T, int> p_base, Dictionary<T, int> p_addValue) where T : struct
    {
        foreach (KeyValuePair<T, int> item in p_addValue)
        {
            if (p_base.ContainsKey(item.Key))
            {
                p_base[item.Key] += item.Value;
            }
            else
            {
                p_base.Add(item.Key, item.Value);
            }
        }
    }

    private IEnumerator<object> WaitControllersInit(int[] powers, int[] states, int[] seeds, bool[] newArr, int[] createVersions)
    {
        // Waits for the skill controller, then the main scene, then one more frame before
        // reapplying boosts and the new flag.
        while (SkillController.Instance == null)
        {
            yield return null;
        }

        while (!SceneController.IsMainScene())
        {
            yield return null;
        }

        yield return null;
        RefreshAffectedStats();
        CheckForNewStatus();
    }
}
