/// <summary>Enumerations shared by the store, the bosses and the save.</summary>
public static class Struts
{
    /// <summary>The kinds of rows in the store and the collection view.</summary>
    public enum ItemType
    {
        Equipment,
        BiomeSpecific,
        SeasonalItem,
        SeasonalTreasure,
        Treasure,
        Companion,
        Legacy,
        RareKey,
        Boss,
        BossPPSItem,
        OtherPPSItem,
        StorePowerup,
        MythicalItem
    }

    /// <summary>
    /// The treasures found in chests, one owned flag each (GameData.chestTreasures). Gifts is the
    /// event treasure hidden once won or lost; GreenGem shows once it is unlocked.
    /// </summary>
    public enum ChestTreasure
    {
        Gifts,
        GreenGem
    }

    /// <summary>The companions, one level each (GameData.ppsCompanionLevels).</summary>
    public enum PPSCompanion
    {
        Ocelot
    }

    /// <summary>The power-ups sold for runic in the store.</summary>
    public enum StorePowerups
    {
        CooldownRefresh,
        InstantMob,
        LeafFall,
        GiftOfPicks
    }

    /// <summary>Where the player stands with the rate-the-game prompt.</summary>
    public enum RatePopUp
    {
        NotShown,
        Later,
        Rated,
        Never
    }

    /// <summary>The places in the menus where an Easter egg hides, one found flag each.</summary>
    public enum EasterEggUILocations
    {
        Store,
        Inventory,
        Settings
    }

    /// <summary>The items that each boss's soul levels up, giving picks per second.</summary>
    public enum BossPPSItem
    {
        BunnyItem,
        WitchItem,
        MeatloafItem,
        RiptideItem,
        QPIDItem,
        BoleMoleItem,
        GORGItem,
        DoggoItem,
        PaperItem,
        ChronosItem,
        SonoItem
    }
}
