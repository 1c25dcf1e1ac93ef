/*
 * Turns enum values into localization term keys and resolves them through I2 Localization's
 * ScriptLocalization. The static constructor runs once, walks every enum type listed in
 * enumLocalizationPrefix, and stores prefix plus the upper-cased value name for each value. Later
 * lookups are then plain dictionary reads keyed by the boxed enum. ItemLocalization is a
 * serializable selector whose flags decide which of its enum fields gets localized.
 */
using System;
using System.Collections.Generic;
using I2.Loc;

[Serializable]
public struct ItemLocalization
{
    public bool IsBlock;
    public BlockIndex blockIndex;
    public bool IsAbility;
    public AbilityType ability;
    /// <summary>
    /// GetItemName has no branch for this flag or abilityTypes, so an item with only this flag set
    /// gets an empty name.
    /// </summary>
    public bool IsCollectionOfAbilities;
    public List<AbilityType> abilityTypes;
    public bool IsBiome;
    public Biomes biome;
    public bool IsChest;
    public ChestSize chestSize;
    public bool IsEvent;
    public SpecialEvent specialEvent;

    /// <summary>
    /// Flags are tested in the order block, ability, biome, event, chest, so the first true one
    /// wins when several are set; with none set the result is empty.
    /// </summary>
    public string GetItemName()
    {
        String localizedName = "";

        if (IsBlock)
        {
            localizedName = Localizer.GetLocalString(blockIndex);
        }
        else if (IsAbility)
        {
            localizedName = Localizer.GetLocalString(ability);
        }
        else if (IsBiome)
        {
            localizedName = Localizer.GetLocalString(biome);
        }
        else if (IsEvent)
        {
            localizedName = Localizer.GetLocalString(specialEvent);
        }
        else if (IsChest)
        {
            localizedName = Localizer.GetLocalString(chestSize);
        }

        return localizedName;
    }
}

public static class Localizer
{
    public static readonly string EMPTY_TERM = "UI_MAIN/COMMON_EMPTY";

    /// <summary>
    /// Parameter names substituted into localized strings; SocialEvent passes PLATFORM_KEY to its
    /// share popup.
    /// </summary>
    public static readonly string NUM_KEY = "NUM";
    public static readonly string ITEM_KEY = "ITEM";
    public static readonly string DATE_KEY = "DATE";
    public static readonly string PLATFORM_KEY = "PLATFORM";
    public static readonly string TWO_COMBO_TERM = "UI_MAIN/PARAM_TWOKEY";
    public static readonly string THREE_COMBO_TERM = "UI_MAIN/PARAM_THREEKEY";
    public static readonly string ONE_KEY = "ONE";
    public static readonly string TWO_KEY = "TWO";
    public static readonly string THREE_KEY = "THREE";

    public static readonly string GEAR_TWO_COMBO_TERM = "GEAR/PARAM_GEAR_TWOKEY";
    public static readonly string GEAR_THREE_COMBO_TERM = "GEAR/PARAM_GEAR_THREEKEY";

    /// <summary>
    /// Keys are boxed enums, and enum equality includes the type, so same-numbered values of
    /// different enums do not collide.
    /// </summary>
    private static Dictionary<Enum, string> enumKeyLookup = new Dictionary<Enum, string>();

    /// <summary>
    /// Each value's key is the prefix plus its upper-cased name; ChestSize.pickaxechest becomes
    /// CHEST_OPEN/CHEST_PICKAXECHEST. SeasonalItem and SeasonalTreasure share a prefix, so their
    /// same-named values map to one term.
    /// </summary>
    private static Dictionary<Type, string> enumLocalizationPrefix = new Dictionary<Type, string>()
    {
        {typeof(BlockIndex),"BLOCKS/"},
        {typeof(Pickaxe),"PICKAXES/"},
        {typeof(PPSEquipment),"GEAR/GEAR_"},
        {typeof(Rarity),"RARITY/"},
        {typeof(Biomes),"BIOMES/"},
        {typeof(BiomeItem),"ITEMS/BIOMEITEM_"},
        {typeof(Struts.ChestTreasure),"ITEMS/TREASURE_"},
        {typeof(Struts.PPSCompanion),"ITEMS/COMPANION_"},
        {typeof(SeasonalItem),"ITEMS/SEASONAL_"},
        {typeof(SeasonalTreasure),"ITEMS/SEASONAL_"},
        {typeof(GearGroup),"GEAR/GROUP_"},
        {typeof(SpecialEvent),"EVENTS/"},
        {typeof(SkillType),"SKILL/"},
        {typeof(SkillTree),"SKILL/TREE_"},
        {typeof(ChestSize),"CHEST_OPEN/CHEST_"},
        {typeof(Stat),"STAT/"},
        {typeof(AbilityStatType),"ABILITY/STAT_"},
        {typeof(AbilityType),"ABILITY/ABILITY_"},
        {typeof(Struts.StorePowerups),"GEAR/POWERUP_"},
        {typeof(UIDropChance),"CHEST_OPEN/DROP_CHANCE_"},
        {typeof(MythicalPPSItemType),"MYTHICAL_ITEMS/"},
        {typeof(TrophyType), "TROPHY/"},
        {typeof(Struts.BossPPSItem), "BOSS_ITEMS/"},
        {typeof(StatusSource), "STATUS/"}
    };

    public static string GetLocalString(Enum enumToMap)
    {
        return ScriptLocalization.Get(GetTermKey(enumToMap));
    }

    public static string GetTermKey(Enum enumToMap)
    {
        string term = string.Empty;
        // On a miss TryGetValue sets term to null, so unmapped values return null, not an empty
        // string.
        enumKeyLookup.TryGetValue(enumToMap, out term);
        return term;
    }

    static Localizer()
    {
        foreach (var enumPrefix in enumLocalizationPrefix)
        {
            Array values = Enum.GetValues(enumPrefix.Key);
            
            foreach (object enumValue in values)
            {
                // Add throws on a repeated key, so an enum with two names for one value would fail
                // this constructor and make every Localizer call throw
                // TypeInitializationException.
                enumKeyLookup.Add(enumValue as Enum, enumPrefix.Value + enumValue.ToString().ToUpper());
            }
        }
    }
}
