using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared things the game's scripts reach for: the random generator, the scene objects that
/// register themselves here (the main light, the image pulse, the camera animation) and the labels
/// of the common sounds.
/// </summary>
public static class ResourceManager
{
    /// <summary>The game's common sounds, played by label through AudioManager.</summary>
    public enum AudioLabel
    {
        CheeseFinding,
        ChestItemSpecial,
        CritActivate,
        FurnaceDupe,
        GUISlam,
        GenericError,
        IAPBuy,
        InsufficientFunds,
        RunicSFX,
        SkillPointUnlock,
        TabClick,
        TabSmallClick,
        Tutorial
    }

    public static System.Random rand = new System.Random();

    /// <summary>The light that is lit now (the shadow or the non-shadow light).</summary>
    public static Light MainLight { get; set; }
    public static UIImagePulse imagePulse { get; set; }
    public static cameraAnimation camAnimation { get; set; }

    /// <summary>True with the given probability: 0 never, 1 (or more) always.</summary>
    public static bool RollForChance(double chance)
    {
        return rand.NextDouble() < chance;
    }

    // Ability HUD
    /// <summary>The HUD's floating texts (the scene's UIPointsHUD).</summary>
    public static UIPointsHUD GUI_pointsHUD { get; set; }
    // Popups
    /// <summary>Shows the flyby popups.</summary>
    public static PopupViewController PopupViewController = new PopupViewController();
    // Furnace
    /// <summary>The colour of a discounted cost.</summary>
    public static Color skillBlue = new Color(0.2f, 0.6f, 1f);
    /// <summary>The colour of a cost the player cannot pay.</summary>
    public static Color darkred = new Color(0.6f, 0f, 0f);
    // Mobs
    /// <summary>The main HUD, registered by itself.</summary>
    public static mainGUI mainGUI { get; set; }
    /// <summary>The flying block icons, registered by itself.</summary>
    public static UIInventoryPop inventoryPop { get; set; }
    // Menus: rarity and chance colours
    /// <summary>The orange of skill and prestige highlights, as put into a &lt;color=...&gt; tag.</summary>
    public static string skillOrangeHex = "#FF9A1F";
    /// <summary>The colours of a chest drop's chance label, from the lowest chance to the highest (rich-text form).</summary>
    public static string chanceLow = "#FF5A4F";
    public static string chanceMid = "#FFA531";
    public static string chanceMid2 = "#FFE335";
    public static string chanceHigh = "#7DE84A";
    public static string chanceHighest = "#3FE6FF";

    /// <summary>The colour a rarity is shown in: grey, green, blue, purple and orange from common to legendary.</summary>
    public static Color GetColorForRarity(Rarity rarity)
    {
        switch (rarity)
        {
            case Rarity.Uncommon:
                return new Color(0.3f, 0.85f, 0.3f);
            case Rarity.Rare:
                return new Color(0.25f, 0.55f, 1f);
            case Rarity.Epic:
                return new Color(0.7f, 0.3f, 1f);
            case Rarity.Legendary:
                return new Color(1f, 0.6f, 0.1f);
            default:
                return new Color(0.8f, 0.8f, 0.8f);
        }
    }

    // World effects
    /// <summary>The ocean biome's effect once made; it is made only once and then reused.</summary>
    public static GameObject OceanBiomeEffect { get; set; }
    /// <summary>The block break effects that have finished and wait to be used again.</summary>
    public static List<GameObject> BlockExplosionPool = new List<GameObject>();
    /// <summary>The scene's rain effects, switched on by the alien pickaxe.</summary>
    public static Behaviour[] rainEffects = new Behaviour[0];
}
