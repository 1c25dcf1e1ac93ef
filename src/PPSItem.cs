using UnityEngine;

/// <summary>
/// An item that produces picks per second: basePPS for every level the player owns of it. It
/// belongs to a biome (biomeData) and to a kind of equipment (parentPPSEquipment).
/// </summary>
public class PPSItem : ScriptableObject
{
    public string itemId;
    public string nameTerm;
    public string ppsItemCategory;
    public bool isArmor;
    public bool isWeapon;
    public bool IsSeasonal;
    public bool isPPSItemStaticValue;
    public SpecialEvent season;
    public bool hasOldSeasonalTreasureEnum;
    public bool shouldSkipAchievementCheck;
    public string audioToPlayWhenPurchased;
    public double basePPS;
    public BiomeData biomeData;
    public PPSEquipmentData parentPPSEquipment;

    /// <summary>The level the player owns of it; 0 when not owned.</summary>
    public int GetLevel()
    {
        int level;
        return GameData.ppsItemLevels.TryGetValue(itemId, out level) ? level : 0;
    }

    // save
    /// <summary>The old SeasonalTreasure value of a seasonal item (when hasOldSeasonalTreasureEnum).</summary>
    public SeasonalTreasure seasonalTreasure;

    // store
    /// <summary>The localisation term of the item's kind, shown before its name in the store.</summary>
    public string gearTierTerm;
    /// <summary>A seasonal treasure's price: its block and amount (0 when it is not sold); equipment scales blockCost per level.</summary>
    public BlockIndex costBlock;
    public int blockCost;
    /// <summary>True when buying the seasonal treasure also gives 50 runic.</summary>
    public bool doesAwardRunic;
    /// <summary>The share of the picks per second a seasonal treasure adds (0.05 is 5%).</summary>
    public float percentPPSBoost;
    /// <summary>How many times a seasonal treasure can be bought.</summary>
    public int maxLevel = 1;
    /// <summary>True for an item kept out of the collection view (a boss's Easter egg).</summary>
    public bool shouldHideInInventory;
    /// <summary>The item's icon.</summary>
    public Trisibo.DelayedAsset spriteImage = new Trisibo.DelayedAsset();

    /// <summary>The picks per second that one more level adds.</summary>
    public float itemDamage
    {
        get { return (float)basePPS; }
    }

    /// <summary>True when the item is sold for blocks.</summary>
    public bool hasItemCost
    {
        get { return blockCost > 0; }
    }

    /// <summary>The price of the item, lowered by the store discount.</summary>
    public ItemCost GetItemCost()
    {
        return new ItemCost(costBlock, blockCost, true);
    }

    /// <summary>
    /// The tier of the next level bought: the level owned. Tier 0 is the first purchase, which has
    /// no tier name.
    /// </summary>
    public int GetTier()
    {
        return GetLevel();
    }

    /// <summary>
    /// The highest level the item can have: equipment one per prestige plus one (like the biome
    /// items), anything else its maxLevel.
    /// </summary>
    public int GetMaxLevel()
    {
        return parentPPSEquipment != null ? PrestigeController.Level + 1 : maxLevel;
    }

    /// <summary>True while a level is left to buy.</summary>
    public bool IsAvailableToPurchase()
    {
        return GetLevel() < GetMaxLevel();
    }

    /// <summary>
    /// The levels of the item that can be owned by now, the count the collection view sets against
    /// the levels owned.
    /// </summary>
    public int GetMaxTotalUnlockLevel()
    {
        return GetMaxLevel();
    }
}
