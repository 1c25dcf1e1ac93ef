using System;
using Newtonsoft.Json;

/// <summary>
/// What one chest size drops: the number of block drops and the quantity of each, the chances of
/// the other drops, the chance labels the contents view shows and the time the chest takes to
/// unlock. Loaded by field name from Resources/ChestEnumsDropData.json.
/// </summary>
[Serializable]
public class ChestDropData
{
    /// <summary>How many block drops the chest gives.</summary>
    public int BLOCK_DROP_MIN;
    public int BLOCK_DROP_MAX;
    /// <summary>The quantity of one common block drop.</summary>
    public int BLOCK_COMMON_MIN;
    public int BLOCK_COMMON_MAX;
    /// <summary>The quantity of one rare block drop.</summary>
    public int BLOCK_RARE_MIN;
    public int BLOCK_RARE_MAX;
    /// <summary>The chance (0 to 1) that a block drop is a rare block of the biome.</summary>
    public double RARE_CHANCE;

    /// <summary>The chance of an ability and how many copies of it the chest gives.</summary>
    public double ABILITY_CHANCE;
    public int ABILITY_QUANTITY_MIN;
    public int ABILITY_QUANTITY_MAX;
    /// <summary>The chance of a droppable pickaxe that is still locked.</summary>
    public double PICKAXE_CHANCE;
    /// <summary>The chance of runic and the amount given.</summary>
    public double RUNIC_CHANCE;
    public int RUNIC_MIN;
    public int RUNIC_MAX;
    /// <summary>The chance of an artifact.</summary>
    public double ARTIFACT_CHANCE;

    /// <summary>Seconds from finding the chest until it can be opened; 0 opens at once.</summary>
    public int UNLOCK_SECONDS;

    public UIDropChance MYTH_UI_CHANCE;
    public UIDropChance ABILITY_UI_CHANCE;
    public UIDropChance ARTIFACT_UI_CHANCE;
    public UIDropChance SPECIFIC_UI_CHANCE;
    public UIDropChance SEASONAL_UI_CHANCE;
    public UIDropChance SEASONAL_SPECIAL_UI_CHANCE;
    public UIDropChance PICKAXE_UI_CHANCE;
    public UIDropChance RUNIC_UI_CHANCE;

    /// <summary>The event season of the chest (6 shows the egg bundle); 0 for none.</summary>
    public int SEASON;
    /// <summary>The BlockIndex value whose icon the specific block row shows.</summary>
    public int SPECIFIC_BLOCK_DISPLAY_INDEX;
    /// <summary>The seasonal gear the chest may drop; the first entry gives the row's icon.</summary>
    public ChestSeasonalGear[] SEASONAL_GEAR_DATA = new ChestSeasonalGear[0];

    /// <summary>One seasonal gear entry: the gear item's id, else the name of its item.</summary>
    [Serializable]
    public class ChestSeasonalGear
    {
        public string ppsItemId;
        public string itemEnum;
    }
}
