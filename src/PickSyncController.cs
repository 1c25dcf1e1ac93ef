/*
 * Runs a pick store that sells blocks for picks in batches of 1, 5 or 25 from a shared stock, and
 * closes when that stock runs out until a refill timer ends or the player pays picks or runic dust
 * to refill early. All state is static. BuyBlock lowers m_blocksLeft and calls ClosePickStore at
 * zero, which stamps m_LastBlockEmpty, and UpdateController, polled from outside, reopens the
 * store through ResetPickStore once pickSinkRefillTime seconds have passed. Prices come from PPS
 * totals of owned gear and biome items, cached per prestige level and biome until ClearPPSCache.
 * Purchases in the top unlocked biome also fill a chest progress counter that grants a chest when
 * full.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PickSyncController
{
    public static readonly double PRESTIGE_SCALING_FACTOR = 1d;
    public static readonly double COST_MULT_A = 86000d;
    public static readonly double COST_DIVISOR = 2880d;
    public static readonly double RESET_COST_DIVISOR = 2;
    public static readonly int MAX_RUNIC_COST = 30;
    /// <summary>
    /// Chest progress counts blocks bought in the top unlocked biome. It is kept between 0 and
    /// GetPickSinkBlocksForChest and set back to 0 when a chest is given.
    /// </summary>
    public static ObscuredDouble pickSyncBlocks;
    [HideInInspector]
    public static ObscuredDouble m_blocksLeft = GameBalance.gameBalance.pickSinkBlocksLeft;
    [HideInInspector]
    public static ObscuredInt m_freeRefills = 0;
    public static event Action OnBlockBuyEvent;
    public static event Action OnPickStoreClosed;
    public static event Action<bool> OnPickStoreReset;
    private static Dictionary<int, double> PrestigePPSDict = new Dictionary<int, double>();
    private static Dictionary<Biomes, double> BiomePPSDict = new Dictionary<Biomes, double>();

    /// <summary>
    /// Chooses the batch size in BuyableBlocks; its default is Single, the first enum value.
    /// </summary>
    public static PickSyncController.PickSpendRate s_spendRate;

    private static bool m_pickStoreClosed = false;

    [HideInInspector]
    public static DateTime m_LastBlockEmpty;

    /// <summary>
    /// The store is also marked closed here when the stock is already empty, but the timed reopen
    /// needs m_LastBlockEmpty, which ClosePickStore stamps.
    /// </summary>
    public static void UpdateController()
    {
        if (m_blocksLeft <= 0)
        {
            m_pickStoreClosed = true;
        }
        if (m_LastBlockEmpty != DateTime.MinValue && m_pickStoreClosed && (UnbiasedTime.Instance.UtcNow() - m_LastBlockEmpty).TotalSeconds >= GameBalance.gameBalance.pickSinkRefillTime)
        {
            ResetPickStore(false);
        }
    }

    /// <summary>
    /// Full restart: unlike ResetPickStore it also clears free refills, chest progress and the
    /// timer, and fires no event.
    /// </summary>
    public static void Reset()
    {
        m_blocksLeft = GameBalance.gameBalance.pickSinkBlocksLeft;
        m_freeRefills = 0;
        m_pickStoreClosed = false;
        m_LastBlockEmpty = DateTime.MinValue;
        pickSyncBlocks = 0;
    }

    public static bool IsPickStoreClosed()
    {
        return m_pickStoreClosed;
    }

    public static bool BuyBlock(BlockIndex blockIndex)
    {
        // Cost and batch are read once up front, so the spend matches the blocks given; for
        // example, Five at 300 picks per block spends 1500 for 5 blocks.
        double picksToSpend = PicksSpent();
        double blocksToBuy = BuyableBlocks();
        if (blocksToBuy <= 0.0)
        {
            return false;
        }
        // A batch larger than the stock left is refused outright rather than trimmed, so with 3
        // blocks left only Single buys succeed.
        if (GameData.currentPicks >= picksToSpend && m_blocksLeft >= blocksToBuy)
        {
            GameData.SpendPicks(picksToSpend);
            GameData.AddBlockToInventory(blockIndex, (int)blocksToBuy, false, 1, false);
            if (BiomeController.CurrentBiome.biomeLocation == BiomeController.TopBiomeUnlocked())
            {
                // Progress goes through float and is clamped to the chest size, so any excess past
                // a full chest is dropped rather than carried into the next one.
                pickSyncBlocks = (double)Mathf.Clamp((float)(blocksToBuy + (double)pickSyncBlocks), 0f, (float)GetPickSinkBlocksForChest());
                if (pickSyncBlocks >= GetPickSinkBlocksForChest())
                {
                    GivePickSinkChest();
                }
            }
            // Listeners run before m_blocksLeft is lowered, so they still see the stock from
            // before this purchase.
            if (PickSyncController.OnBlockBuyEvent != null)
            {
                PickSyncController.OnBlockBuyEvent();
            }
            m_blocksLeft -= blocksToBuy;
            if (m_blocksLeft <= 0)
            {
                ClosePickStore();
            }
            return true;
        }
        return false;
    }

    public static void ClosePickStore()
    {
        m_pickStoreClosed = true;
        // Starts the refill timer read by UpdateController, GetRunicResetCost and
        // GetPickResetCost.
        m_LastBlockEmpty = UnbiasedTime.Instance.UtcNow();
        if (PickSyncController.OnPickStoreClosed != null)
        {
            PickSyncController.OnPickStoreClosed();
        }
    }

    /// <summary>
    /// The full progress gives the pick store's chest, queued as the other chests are, and starts
    /// again. The tutorial's chest completes the first-time tutorial.
    /// </summary>
    private static void GivePickSinkChest()
    {
        pickSyncBlocks = 0;
        if (IsTutorialChest())
        {
            TutorialController.MarkTutorialComplete(TutorialType.FTE6_pickstore);
        }
        GameData.chestPendingOpenQueue.Enqueue(ChestSize.picksink);
        GameData.ProcessChestPendingQueue();
    }

    // During the pick store tutorial in the Plain at prestige 0, the chest is the tutorial's.
    private static bool IsTutorialChest()
    {
        return BiomeController.CurrentBiome.getBiomeType() == Biomes.Plain && PrestigeController.Level == 0 && TutorialController.IsTutorialEnabled(TutorialType.FTE6_pickstore);
    }

    public static int GetPickSinkBlocksForChest()
    {
        // During the pick store tutorial in the Plain at prestige 0, the chest needs the tutorial
        // block count.
        if (IsTutorialChest())
        {
            return GameBalance.gameBalance.tutBlocksRequiredForChest;
        }
        return (int)GameBalance.gameBalance.pickSyncBlocksPerChest;
    }

    public static double PicksSpent()
    {
        return BuyableBlocks() * GetBlockCost();
    }

    public static double BuyableBlocks()
    {
        if (s_spendRate == PickSyncController.PickSpendRate.Single)
        {
            return 1.0;
        }
        if (s_spendRate == PickSyncController.PickSpendRate.Five)
        {
            return 5.0;
        }
        // TwentyFive and Max both fall through to 25 blocks.
        return 25.0;
    }

    public static double GetBlockCost()
    {
        return GetBlockCost(BiomeController.CurrentBiome.biomeLocation, PrestigeController.Level);
    }

    public static int GetRunicResetCost()
    {
        if((int)m_freeRefills < GameBalance.gameBalance.pickSinkFreeRefills)
        {
            return 0;
        }
        // The paid cost is one dust per 1440 seconds of wait left, rounded and held to
        // 1..MAX_RUNIC_COST. For example, 7200 seconds left gives 5, and a wait already over
        // (negative) still costs 1.
        return Mathf.Clamp(Mathf.RoundToInt((float)(m_LastBlockEmpty.AddSeconds(GameBalance.gameBalance.pickSinkRefillTime) - UnbiasedTime.Instance.UtcNow()).TotalSeconds * 1f / 1440f), 1, MAX_RUNIC_COST);
    }

    public static double GetPickResetCost()
    {
        // Uses the top unlocked biome, not the current one that block prices use.
        double fullResetCost = GetPickResetCost(BiomeController.TopBiomeUnlocked(), PrestigeController.Level);
        // The full reset cost is scaled by the fraction of refill time still left. Half the wait
        // remaining costs half of fullResetCost.
        double scaledResetCost = (m_LastBlockEmpty.AddSeconds(GameBalance.gameBalance.pickSinkRefillTime) - UnbiasedTime.Instance.UtcNow()).TotalSeconds / GameBalance.gameBalance.pickSinkRefillTime * fullResetCost;

        // The price never falls below 3600 times picksPS, for example 36000 when picksPS is 10,
        // even once the scaled cost drops to zero or below after the wait ends.
        return Math.Max(3600 * GameData.picksPS, scaledResetCost);
    }

    public static bool ResetWithPicks()
    {
        if (GameData.currentPicks >= GetPickResetCost())
        {
            GameData.SpendPicks(GetPickResetCost());
            ResetPickStore(true);
            return true;
        }
        return false;
    }

    public static void ResetWithRunic()
    {
        int runicCost = GetRunicResetCost();
        // A free refill skips the popup and counts toward pickSinkFreeRefills.
        if(runicCost == 0)
        {
            m_freeRefills++;
            ResetPickStore(true);
        }
        else if (RunicDust.GetCount() >= runicCost)
        {
            // The store is refilled only when the popup's confirm delegate runs, not at this call.
            UISpendRunicPopup.CreateModal("UI_POPUP/SPENDRUNIC_RESET_PICK_STORE_TITLE", "UI_POPUP/SPENDRUNIC_RESET_PICK_STORE_BODY", "PickStoreReset", runicCost, delegate ()
            {
                ResetPickStore(true);
            }, null, true, false, null);
        }
        else if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Without enough dust the player is offered more when online; offline, only an error
            // sound plays.
            UISpendRunicPopup.CreateBuyMorePopup(runicCost, false);
        }
        else
        {
            AudioManager.Play(ResourceManager.AudioLabel.GenericError, 0);
        }
    }

    /// <summary>
    /// Refills the stock and reopens the store without touching m_LastBlockEmpty or chest progress.
    /// fromButton tells listeners whether a player action (true) or UpdateController's timer
    /// (false) caused it.
    /// </summary>
    public static void ResetPickStore(bool fromButton = false)
    {
        m_blocksLeft = GameBalance.gameBalance.pickSinkBlocksLeft;
        m_pickStoreClosed = false;
        if (OnPickStoreReset != null)
        {
            OnPickStoreReset(fromButton);
        }
    }

    private static double GetBlockCost(Biomes biome, int prestigeLevel)
    {
        // The Plain at prestige 0 uses the fixed tutorial price instead of the PPS formula.
        if (biome == Biomes.Plain && prestigeLevel == 0)
        {
            return GameBalance.gameBalance.tutPickCountBuyBlock;
        }
        double purePPSValue = TotalPPSForPrestige(prestigeLevel);
        double relicPPSValue = TotalAccumulatedPPSForBiome(biome);
        // With a PPS total of 100 the block costs 100 * 86000 / 2880, about 2986 picks.
        // PRESTIGE_SCALING_FACTOR is 1, so it leaves the price unchanged.
        return (((purePPSValue + relicPPSValue) * COST_MULT_A) / (COST_DIVISOR * PRESTIGE_SCALING_FACTOR));
    }

    private static double GetPickResetCost(Biomes biome, int prestigeLevel)
    {
        double purePPSValue = TotalPPSForPrestige(prestigeLevel);
        double relicPPSValue = TotalAccumulatedPPSForBiome(biome);
        // Uses the same base as a block but divides by 2 instead of 2880, so a full reset is worth
        // 1440 blocks; a total of 100 gives 4,300,000 picks.
        return (((purePPSValue + relicPPSValue) * COST_MULT_A) / (RESET_COST_DIVISOR * PRESTIGE_SCALING_FACTOR));
    }

    /// <summary>
    /// Drops the cached PPS totals, so the next price follows the item levels as they are now.
    /// </summary>
    public static void ClearPPSCache()
    {
        PrestigePPSDict.Clear();
        BiomePPSDict.Clear();
    }

    public static double TotalPPSForPrestige(int prestigeLevel)
    {
        if (prestigeLevel == 0)
        {
            // Prestige 0 adds nothing, leaving prices on the biome total alone.
            return 0;
        }
        if (!PrestigePPSDict.ContainsKey(prestigeLevel))
        {
            if (!PrestigePPSDict.ContainsKey(1))
            {
                // Level 1 is seeded from the TheEnd biome total, which itself passes through the
                // biome cache.
                PrestigePPSDict[1] = TotalAccumulatedPPSForBiome(Biomes.TheEnd);
            }
            // Each prestige level costs a multiple of the level 1 value. Level 1 is the full
            // TheEnd total, so level 3 is three times it. The cache is cleared by ClearPPSCache
            // whenever item levels change.
            PrestigePPSDict[prestigeLevel] = PrestigePPSDict[1] * prestigeLevel;
        }
        return PrestigePPSDict[prestigeLevel];
    }

    public static double TotalAccumulatedPPSForBiome(Biomes biome)
    {
        // The result is cached per biome until ClearPPSCache runs.
        if (!BiomePPSDict.ContainsKey(biome))
        {
            double totalPPS = 0;
            foreach (PPSEquipmentData ppsEquipmentData in Fentetix.ScriptableSingleton<PPSEquipmentManagerData>.Instance.ppsEquipmentDataCollection)
            {
                foreach (PPSItem ppsItem in ppsEquipmentData.ppsEquipments)
                {
                    // Gear counts only when its biome matches exactly and the player holds a level
                    // for it, and it is valued at that level.
                    if (ppsItem.biomeData.biomeType == biome && GameData.ppsItemLevels.ContainsKey(ppsItem.itemId))
                    {
                        totalPPS += PPSGear.GetPPSrateForItem(ppsItem, GameData.ppsItemLevels[ppsItem.itemId]);
                    }
                }
            }
            // Biome items of every biome from index 0 up to this one are added at level 1, so a
            // later biome's total includes all earlier biomes' items.
            for (int i = 0; i <= (int)biome; i++)
            {
                int[] intIndexesForBiome = PPSBiomeItems.GetIntIndexesForBiome((Biomes)i);
                int j = 0;
                int itemCount = intIndexesForBiome.Length;
                while (j < itemCount)
                {
                    totalPPS += PPSBiomeItems.GetPPSrateForItem((BiomeItem)intIndexesForBiome[j], 1);
                    j++;
                }
            }
            BiomePPSDict[biome] = totalPPS;
        }
        return BiomePPSDict[biome];
    }

    /// <summary>
    /// Batch sizes read by BuyableBlocks.
    /// </summary>
    public enum PickSpendRate
    {
        Single,
        Five,
        TwentyFive,
        Max
    }
}
