using System;
using System.Collections.Generic;
using Fentetix;
using UnityEngine;

/// <summary>
/// The biomes: which one is mined now, which are unlocked, and unlocking the next one with its
/// cost in blocks (BiomeCosts: GameBalance.BiomeCost raised per prestige level). The regular
/// biomes are unlocked in order; the special ones (bought with special blocks) stand apart from
/// that order and have no idle damage.
/// </summary>
public class BiomeController : M8.SingletonBehaviour<BiomeController>
{
    // Day lasts from 6:00 to 18:00 (UTC).
    const int DayStartHour = 6;
    const int NightStartHour = 18;

    static readonly HashSet<Biomes> SpecialNonCannonBiomes = new HashSet<Biomes>
    {
        Biomes.Sun, Biomes.TheVoid, Biomes.Clover, Biomes.Sun2, Biomes.ChronosLair, Biomes.TheUngulf
    };

    public static event Action BiomeChange;
    /// <summary>Raised with the biome unlocked and whether it is unlocked for the first time.</summary>
    public static event Action<Biomes, bool> OnBiomeUnlock;
    public static event Action BlockMaterialUpdate;
    public static event Action DayNightChange;

    public static BiomeInstance CurrentBiome { get; private set; }
    public static TimeOfDay CurrentTimeOfDay { get; private set; }

    void Update()
    {
        UpdateBlocksBasedOnDayNightCycle();
    }

    public static bool IsBiomeSpecialNonCannon(Biomes biome)
    {
        return SpecialNonCannonBiomes.Contains(biome);
    }

    public static bool IsBiomeUnlocked(Biomes biome)
    {
        return GameData.biomesUnlocked[(int)biome];
    }

    /// <summary>The furthest regular biome unlocked.</summary>
    public static Biomes TopBiomeUnlocked()
    {
        Biomes top = Biomes.Plain;
        foreach (Biomes biome in Enum.GetValues(typeof(Biomes)))
            if (!IsBiomeSpecialNonCannon(biome) && IsBiomeUnlocked(biome))
                top = biome;
        return top;
    }

    /// <summary>The first regular biome not unlocked yet, or the top one when all are.</summary>
    public static Biomes GetNextBiomeToUnlock()
    {
        foreach (Biomes biome in Enum.GetValues(typeof(Biomes)))
            if (!IsBiomeSpecialNonCannon(biome) && !IsBiomeUnlocked(biome))
                return biome;
        return TopBiomeUnlocked();
    }

    /// <summary>
    /// Unlocks the biome by paying its cost (BiomeCosts.GetCost; a prestige biome by the prestige level).
    /// A regular biome must be the next one in order; without the blocks, or out of order, nothing
    /// changes and false is returned.
    /// </summary>
    public static bool UnlockBiome(Biomes biome)
    {
        ItemCost cost;
        BiomeData data;
        bool prestigeBiome = ScriptableSingleton<BiomeManagerData>.Instance.allBiomeDictionary.TryGetValue(biome, out data) && data.IsPrestigeBiome;
        if (IsBiomeUnlocked(biome) || (cost = BiomeCosts.GetCost(biome)) == null && !prestigeBiome)
            return false;
        if (!IsBiomeSpecialNonCannon(biome) && biome != GetNextBiomeToUnlock())
            return false;
        // A prestige biome has no block cost: it opens once the prestige level reaches its PrestigeRequiredToUnlock.
        if (prestigeBiome ? PrestigeController.Level < data.PrestigeRequiredToUnlock : !GameData.AttemptToSpendCurrency(cost, "biome_" + biome))
            return false;
        bool firstTime = !GameData.biomesUnlockedFirstTime[(int)biome];
        GameData.biomesUnlocked[(int)biome] = true;
        GameData.biomesUnlockedFirstTime[(int)biome] = true;
        if (OnBiomeUnlock != null)
            OnBiomeUnlock(biome, firstTime);
        return true;
    }

    /// <summary>
    /// Makes the biome the one mined and draws its first block. A locked biome is refused unless
    /// allowLocked (the transport pickaxe's visit). raiseBiomeChange false switches without
    /// telling the listeners.
    /// </summary>
    public static void SetBiome(Biomes biome, bool allowLocked = false, bool redrawBlock = true, bool raiseBiomeChange = true)
    {
        if (!allowLocked && !IsBiomeUnlocked(biome))
        {
            Debug.LogWarning("Biome " + biome + " is locked");
            return;
        }
        var next = new BiomeInstance(biome);
        if (!next.HasBlocks)
        {
            Debug.LogWarning("Biome " + biome + " has no blocks");
            return;
        }
        if (!redrawBlock && CurrentBiome != null)
            next.currentBlock = CurrentBiome.currentBlock;
        CurrentBiome = next;
        if (redrawBlock || next.currentBlock == null)
            BlockLevelManager.Instance.NextBlock();
        if (raiseBiomeChange && BiomeChange != null)
            BiomeChange();
    }

    public static void SignalBlockMaterialUpdate()
    {
        if (BlockMaterialUpdate != null)
            BlockMaterialUpdate();
    }

    /// <summary>Sets day or night from the clock and tells the listeners when it turned.</summary>
    public void UpdateBlocksBasedOnDayNightCycle()
    {
        int hour = UnbiasedTime.Instance.UtcNow().Hour;
        TimeOfDay now = hour >= DayStartHour && hour < NightStartHour ? TimeOfDay.Day : TimeOfDay.Night;
        if (now == CurrentTimeOfDay)
            return;
        CurrentTimeOfDay = now;
        if (DayNightChange != null)
            DayNightChange();
    }

    /// <summary>The biome's data asset.</summary>
    public BiomeData GetBiomeScriptableObjectData(Biomes biome)
    {
        BiomeData data;
        return ScriptableSingleton<BiomeManagerData>.Instance.allBiomeDictionary.TryGetValue(biome, out data) ? data : null;
    }

    // Prestige requirement

    /// <summary>
    /// The biome a prestige asks to have reached: the furthest prestige biome the prestige level
    /// has opened (the highest PrestigeRequiredToUnlock not above the level), else The End.
    /// </summary>
    public static BiomeData GetPrestigeRequirement()
    {
        BiomeData requirement = null;
        foreach (BiomeData data in ScriptableSingleton<BiomeManagerData>.Instance.allBiomeDictionary.Values)
            if (data.IsPrestigeBiome && data.PrestigeRequiredToUnlock <= PrestigeController.Level
                && (requirement == null || data.PrestigeRequiredToUnlock > requirement.PrestigeRequiredToUnlock))
                requirement = data;
        if (requirement != null)
            return requirement;
        BiomeData theEnd;
        ScriptableSingleton<BiomeManagerData>.Instance.allBiomeDictionary.TryGetValue(Biomes.TheEnd, out theEnd);
        return theEnd;
    }

    // save
    /// <summary>The running biome timers (seconds left on a timed biome), saved with the game.</summary>
    public static List<BiomeTimer> biomeTimers = new List<BiomeTimer>();

    /// <summary>The biome timers, for the save.</summary>
    public static List<BiomeTimer> SerializeBiomeTimers()
    {
        return new List<BiomeTimer>(biomeTimers);
    }
}
