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

    // save (issue 16)
    /// <summary>The old SeasonalTreasure value of a seasonal item (when hasOldSeasonalTreasureEnum).</summary>
    public SeasonalTreasure seasonalTreasure;

    // Chests (issue 12)
    /// <summary>The item's picture, loaded from Resources when a view shows it.</summary>
    public Trisibo.DelayedAsset spriteImage;
}
