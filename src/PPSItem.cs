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
    /// <summary>The treasure enum value an older save kept this item under (when hasOldSeasonalTreasureEnum).</summary>
    public SeasonalTreasure seasonalTreasure;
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
}
