/*
 * Maps each ChestSize to the ChestDropData it drops, read from a JSON text asset under Resources
 * on first use. The ChestDropsBySize getter loads and deserializes the file into
 * ChestEnumsDropData. It then walks every ChestSize value and reads the ChestEnumsDropData field
 * of the matching name by reflection, taking the name from FieldNames or else from the enum's own
 * name. Sizes with no readable entry get the boss_default entry, or an empty ChestDropData. The
 * built table is cached in chestDropsBySize on this instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>The balance's table of what the chests drop.</summary>
[Serializable]
public class ChestDrops
{
    /// <summary>The kinds of drop a chest's contents view lists, one row each.</summary>
    public enum DropType
    {
        Block,
        RareBlock,
        Mythical,
        Ability,
        Artifact,
        SpecificBlock,
        SeasonalItem,
        SeasonalSpecial,
        Pickaxe,
        Runic
    }

    /// <summary>The drop data file under Resources.</summary>
    public const string DropDataResource = "ChestEnumsDropData";

    // The chest sizes whose drop data field is not named after the size itself.
    static readonly Dictionary<ChestSize, string> FieldNames = new Dictionary<ChestSize, string>
    {
        { ChestSize.gold_premium, "goldPremium" },
        { ChestSize.diamond_premium, "diamondPremium" },
        { ChestSize.supermagical_premium, "supermagicalPremium" },
        { ChestSize.pumpkin_premium, "pumpkinPremium" },
        { ChestSize.harvest_free, "turkey_free" },
        { ChestSize.harvest_small, "turkey" },
        { ChestSize.harvest_premium, "turkeyPremium" },
        { ChestSize.winter_small, "winter" },
        { ChestSize.winter_premium, "winterPremium" },
        { ChestSize.easterlarge, "easterPremium" },
        { ChestSize.meatloaf, "boss_meatloaf" },
        { ChestSize.riptide, "boss_riptide" },
        { ChestSize.riptidelucky, "boss_riptide_lucky" },
        { ChestSize.gorg, "boss_gorg" },
        { ChestSize.adalae, "boss_adalae" },
        { ChestSize.spookywitch, "boss_spookyadalae" },
        { ChestSize.bole, "boss_bole" },
        { ChestSize.qpid, "boss_qpid" },
        { ChestSize.qpidheart, "boss_qpid_heart" },
        { ChestSize.bunny, "boss_bunny" },
        { ChestSize.doggo, "boss_doggo" },
        { ChestSize.doggo_snow, "boss_doggo_snow" },
        { ChestSize.paper, "boss_paper" },
        { ChestSize.chronos, "boss_chronos" },
        { ChestSize.sono, "boss_sono" },
        { ChestSize.frankpie, "boss_frankpie" },
        { ChestSize.heartsmall, "heart_small" },
        { ChestSize.heartlarge, "heart_premium" },
        { ChestSize.heartlargeprize, "heart_large_prize" },
        { ChestSize.heartlargeprize_amour, "heart_large_prize_amour" },
        { ChestSize.heartlargeprize_disdain, "heart_large_prize_disdain" },
        { ChestSize.heartlargeprize_zeal, "heart_large_prize_zeal" },
        { ChestSize.luckysmall, "lucky_small" },
        { ChestSize.luckylarge, "lucky_large" },
        { ChestSize.luckyxlarge, "lucky_x_large" },
        { ChestSize.enderspecial, "doubleender" },
        { ChestSize.aquaticsmall, "aquatic_small" },
        { ChestSize.aquaticlarge, "aquatic_large" },
        { ChestSize.netheraquatic_free, "nether_aquatic_free" },
        { ChestSize.netheraquaticsmall, "nether_aquatic_small" },
        { ChestSize.netheraquaticlarge, "nether_aquatic_large" },
        { ChestSize.gardensmall, "garden_small" },
        { ChestSize.gardenlarge, "garden_large" },
        { ChestSize.buffsmall, "buff_small" },
        { ChestSize.bufflarge, "buff_large" },
        { ChestSize.scrollsmall, "scroll_small" },
        { ChestSize.scrolllarge, "scroll_large" }
    };

    /// <summary>
    /// Null until ChestDropsBySize is first read, then holds the built table for the life of this
    /// instance.
    /// </summary>
    Dictionary<ChestSize, ChestDropData> chestDropsBySize;

    /// <summary>
    /// The drop data of every chest size, read from Resources/ChestEnumsDropData.json on first use.
    /// A size whose entry is missing uses the general boss entry, and without that nothing drops.
    /// Not part of the balance's JSON.
    /// </summary>
    [JsonIgnore]
    public Dictionary<ChestSize, ChestDropData> ChestDropsBySize
    {
        get
        {
            // BuildDropsBySize never returns null, so the file is loaded and the table built at
            // most once per instance.
            if (chestDropsBySize == null)
                chestDropsBySize = BuildDropsBySize(LoadDropData());
            return chestDropsBySize;
        }
    }

    static ChestEnumsDropData LoadDropData()
    {
        TextAsset file = Resources.Load<TextAsset>(DropDataResource);
        ChestEnumsDropData data = null;
        // A missing asset or empty text skips parsing. DeserializeObject can also return null, for
        // example for the text "null", and the ?? below covers that case too.
        if (file != null && !string.IsNullOrEmpty(file.text))
            data = JsonConvert.DeserializeObject<ChestEnumsDropData>(file.text);
        return data ?? new ChestEnumsDropData();
    }

    static Dictionary<ChestSize, ChestDropData> BuildDropsBySize(ChestEnumsDropData data)
    {
        var result = new Dictionary<ChestSize, ChestDropData>();
        // This single fallback object is shared by every size without its own entry, so changing
        // its fields through one size changes all of them.
        ChestDropData fallback = data.boss_default ?? new ChestDropData();
        foreach (ChestSize size in Enum.GetValues(typeof(ChestSize)))
        {
            string fieldName;
            // For example, ChestSize.meatloaf is looked up as the field "boss_meatloaf", while a
            // size absent from FieldNames uses its own enum name as the field name.
            if (!FieldNames.TryGetValue(size, out fieldName))
                fieldName = size.ToString();
            // GetField with only a name matches public fields and is case-sensitive. A missing
            // field gives null, and the as cast also gives null when the field holds another type
            // or is unset.
            FieldInfo field = typeof(ChestEnumsDropData).GetField(fieldName);
            ChestDropData drops = field != null ? field.GetValue(data) as ChestDropData : null;
            // Assigning by indexer rather than Add means that enum members sharing one value
            // overwrite each other instead of throwing.
            result[size] = drops ?? fallback;
        }
        return result;
    }
}
