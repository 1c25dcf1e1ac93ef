using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pickaxes: which one is in hand, which are unlocked and their levels. A pickaxe is
/// unlocked, and levelled up, by paying its block cost (GameBalance.PickaxeDef) in its purchase
/// block; its damage and crit chance come from its blueprint and level (see Damage).
/// </summary>
public static class PickaxeController
{
    /// <summary>A pickaxe's balance: damage, crit chance, block cost and chest drop tier.</summary>
    public class PickaxeBlueprint
    {
        public Pickaxe pickaxe;
        public double baseDamage;
        public float critChance;
        public int blockCost;
        public int dropTier;

        public PickaxeBlueprint(Pickaxe pickaxe)
        {
            this.pickaxe = pickaxe;
        }
    }

    // The purchase block of a pickaxe whose name is not a block's name.
    static readonly Dictionary<Pickaxe, BlockIndex> PurchaseBlocks = new Dictionary<Pickaxe, BlockIndex>
    {
        { Pickaxe.Flower, BlockIndex.Orchid },
        { Pickaxe.Trident, BlockIndex.Prismarine },
        { Pickaxe.Moon, BlockIndex.Moonrock },
        { Pickaxe.Asteroid, BlockIndex.Asteroidshard },
        { Pickaxe.Alien, BlockIndex.Alienooze },
        { Pickaxe.Martian, BlockIndex.MartianSoil },
        { Pickaxe.Molten, BlockIndex.MagmaBlock },
        { Pickaxe.Mushroom, BlockIndex.RedMushroom },
        { Pickaxe.Chorus, BlockIndex.ChorusPlant },
        { Pickaxe.ChronosLair, BlockIndex.ChronosBook }
    };

    public static event Action PickaxeUpgraded;
    public static event Action PickaxeSwitched;

    public static Pickaxe ActivePickaxe { get; private set; } = Pickaxe.Wood;

    public static int GetLevel(Pickaxe pickaxe)
    {
        return GameData.pickaxeLevels[(int)pickaxe];
    }

    public static bool IsUnlocked(Pickaxe pickaxe)
    {
        return GameData.pickaxesUnlocked[(int)pickaxe];
    }

    /// <summary>The block a pickaxe is bought and levelled with: the block of its name, else its material's block.</summary>
    public static BlockIndex GetPurchaseBlock(Pickaxe pickaxe)
    {
        BlockIndex block;
        if (PurchaseBlocks.TryGetValue(pickaxe, out block) || Enum.TryParse(pickaxe.ToString(), out block))
            return block;
        return BlockIndex.Runic;
    }

    /// <summary>What the next level (the unlock being level 1) costs: the block cost times that level.</summary>
    public static ItemCost GetUpgradeCost(Pickaxe pickaxe)
    {
        return new ItemCost(GetPurchaseBlock(pickaxe), GetBlockCost(pickaxe) * (GetLevel(pickaxe) + 1), true);
    }

    public static int GetBlockCost(Pickaxe pickaxe)
    {
        PickaxeBlueprint blueprint;
        return GameBalance.gameBalance.PickaxeDef.TryGetValue(pickaxe, out blueprint) ? blueprint.blockCost : 0;
    }

    /// <summary>
    /// Unlocks the pickaxe at level 1; free (a reward) or by paying its block cost. False when it
    /// is unlocked already or the blocks are missing.
    /// </summary>
    public static bool UnlockPickaxe(Pickaxe pickaxe, bool free)
    {
        if (IsUnlocked(pickaxe) || (!free && !GameData.AttemptToSpendCurrency(GetUpgradeCost(pickaxe), "pickaxe_" + pickaxe)))
            return false;
        GameData.pickaxesUnlocked[(int)pickaxe] = true;
        GameData.pickaxeLevels[(int)pickaxe] = Math.Max(1, GetLevel(pickaxe));
        return true;
    }

    /// <summary>Raises an unlocked pickaxe one level for its next level's cost; false without the blocks.</summary>
    public static bool UpgradePickaxe(Pickaxe pickaxe)
    {
        if (!IsUnlocked(pickaxe) || !GameData.AttemptToSpendCurrency(GetUpgradeCost(pickaxe), "pickaxe_" + pickaxe))
            return false;
        GameData.pickaxeLevels[(int)pickaxe] += 1;
        UpdatePickaxeStats();
        if (PickaxeUpgraded != null)
            PickaxeUpgraded();
        return true;
    }

    /// <summary>Takes an unlocked pickaxe in hand; false for a locked one.</summary>
    public static bool SwitchPickaxe(Pickaxe pickaxe)
    {
        if (!IsUnlocked(pickaxe))
            return false;
        ActivePickaxe = pickaxe;
        UpdatePickaxeStats();
        if (PickaxeSwitched != null)
            PickaxeSwitched();
        return true;
    }

    public static void UpdatePickaxeStats()
    {
        Damage.UpdateCurrentStats();
    }

    // Pickaxe looks: the model's level textures repeat every GlowLevels levels; from the
    // second round on the pickaxe glows in the colour of its round's tier.
    public const int GlowLevels = 5;

    /// <summary>The level within the current round of level textures, 1 to GlowLevels.</summary>
    public static int GetWrapAroundLevelForGlow(int level)
    {
        return (Math.Max(1, level) - 1) % GlowLevels + 1;
    }

    public static bool HasGlow(Pickaxe pickaxe)
    {
        return GetLevel(pickaxe) > GlowLevels;
    }

    /// <summary>The colour of the tier of the pickaxe's round of levels.</summary>
    public static Color GetGlowColor(Pickaxe pickaxe)
    {
        return ItemTiers.GetTierColor((Math.Max(1, GetLevel(pickaxe)) - 1) / GlowLevels);
    }

    /// <summary>The texture of the pickaxe's model.</summary>
    public static Texture2D GetModelImage(Pickaxe pickaxe)
    {
        return Resources.Load<Texture2D>("Model/Pickaxes/" + pickaxe);
    }

    // Chests

    /// <summary>True once every pickaxe that chests can drop is unlocked.</summary>
    public static bool AllDroppablePickaxesUnlocked()
    {
        foreach (Pickaxe pickaxe in ChestController.GetDroppablePickaxes())
            if (!IsUnlocked(pickaxe))
                return false;
        return true;
    }

    // Menus
    /// <summary>The pickaxe's name in the player's language.</summary>
    public static string GetName(Pickaxe pickaxe)
    {
        return Localizer.GetLocalString(pickaxe);
    }

    // save
    /// <summary>The pickaxes the player marked as favourites (the key set is what is saved).</summary>
    public static Dictionary<Pickaxe, bool> PickaxesFavorited = new Dictionary<Pickaxe, bool>();

    /// <summary>The Sono pickaxe's tracks the player has listened to.</summary>
    public static List<SonoPickaxeScript.SonoAudioTracks> SonosTracksHeard = new List<SonoPickaxeScript.SonoAudioTracks>();

    /// <summary>The pickaxe's icon (a locked or glowing variant when asked).</summary>
    public static Sprite GetPickaxeSprite(Pickaxe pickaxe, bool locked, bool glow)
    {
        string path = "UI/Pickaxes/" + pickaxe;
        if (locked)
            path += "_locked";
        if (glow)
            path += "_glow";
        return Resources.Load<Sprite>(path);
    }

    // store pip
    /// <summary>The pickaxes in the order the store shows them: their order of progression.</summary>
    public static readonly Pickaxe[] PickaxeRenderOrder = (Pickaxe[])Enum.GetValues(typeof(Pickaxe));

    public static bool IsLocked(Pickaxe pickaxe)
    {
        return !IsUnlocked(pickaxe);
    }

    /// <summary>True for a pickaxe sold for blocks: it has a block cost and is not one found in chests.</summary>
    public static bool IsPurchasable(Pickaxe pickaxe)
    {
        PickaxeBlueprint blueprint;
        return GameBalance.gameBalance.PickaxeDef.TryGetValue(pickaxe, out blueprint) && blueprint.blockCost > 0 && blueprint.dropTier == 0;
    }

    /// <summary>The first biome (in order) whose blocks include the pickaxe's purchase block; Plain when none does.</summary>
    public static Biomes GetBiomeAffinity(Pickaxe pickaxe)
    {
        BlockIndex block = GetPurchaseBlock(pickaxe);
        foreach (Biomes biome in Enum.GetValues(typeof(Biomes)))
        {
            Dictionary<BlockIndex, Block> blocks;
            if (GameBalance.gameBalance.BiomeDef.TryGetValue(biome, out blocks) && blocks.ContainsKey(block))
            {
                return biome;
            }
        }
        return Biomes.Plain;
    }

    /// <summary>True for a pickaxe announced but not released yet; the balance marks none.</summary>
    public static bool GetIsComingSoon(Pickaxe pickaxe)
    {
        return false;
    }

    /// <summary>True for a pickaxe kept out of the store; the balance hides none.</summary>
    public static bool GetIsHidden(Pickaxe pickaxe)
    {
        return false;
    }
}
