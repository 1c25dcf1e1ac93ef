using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The player's state: picks, the block inventory and the settings, with the events that tell
/// the rest of the game when they change. EncryptPrefs saves and restores it.
/// </summary>
public static class GameData
{
    const float NormalGravity = 9.8f;
    static readonly int BlockCount = Enum.GetValues(typeof(BlockIndex)).Length;
    static readonly int BiomeCount = Enum.GetValues(typeof(Biomes)).Length;
    static readonly int PickaxeCount = Enum.GetValues(typeof(Pickaxe)).Length;

    /// <summary>
    /// Raised for a tap's hit, and SwingPickEvent for an extra hit: the picks earned, their text,
    /// whether it was a critical hit and the damage done to the block.
    /// </summary>
    public static event Action<double, string, bool, double> TouchPickEvent;
    public static event Action<double, string, bool, double> SwingPickEvent;

    /// <summary>Raised with the block and the quantity whenever blocks are added to the inventory.</summary>
    public static event Action<BlockIndex, int> BlockAddedEvent;
    /// <summary>Raised whenever blocks are taken from the inventory.</summary>
    public static event Action OnBlockSpentEvent;
    /// <summary>Raised when the gravity changes.</summary>
    public static event Action GravityChanged;
    /// <summary>Raised when the graphics quality setting changes.</summary>
    public static event Action QualityChange;

    /// <summary>Blocks the player has to spend, by BlockIndex.</summary>
    public static ObscuredInt[] activeBlockInventory = new ObscuredInt[BlockCount];
    /// <summary>Blocks the player has ever gained, by BlockIndex.</summary>
    public static long[] totalBlockInventory = new long[BlockCount];

    public static double currentPicks;

    /// <summary>Unlocked biomes by Biomes value; the Plain is open from the start.</summary>
    public static ObscuredBool[] biomesUnlocked = NewBiomeFlags();
    public static ObscuredBool[] biomesUnlockedFirstTime = NewBiomeFlags();
    /// <summary>Pickaxe levels and unlocks by Pickaxe value; the wooden pickaxe is in hand from the start.</summary>
    public static ObscuredInt[] pickaxeLevels = NewPickaxeLevels();
    public static ObscuredBool[] pickaxesUnlocked = NewPickaxeFlags();
    /// <summary>Skill points bought so far.</summary>
    public static int skillPointsEarned;
    /// <summary>Skill levels by SkillType value.</summary>
    public static ObscuredInt[] skillLevels = new ObscuredInt[Enum.GetValues(typeof(SkillType)).Length];

    /// <summary>Levels owned of the picks-per-second items, by item id.</summary>
    public static Dictionary<string, int> ppsItemLevels = new Dictionary<string, int>();
    /// <summary>Biome items collected, by BiomeItem value.</summary>
    public static ObscuredInt[] biomeItems = new ObscuredInt[Enum.GetValues(typeof(BiomeItem)).Length];
    /// <summary>Picks per second: what the items produce (worked out by updatePPS), raised by the OverallPPSPercent stat as it is now.</summary>
    public static double rawPPS
    {
        get { return producedPPS * (1d + StatController.CalculatedStats[Stat.OverallPPSPercent] / 100d); }
    }

    static double producedPPS;

    /// <summary>The folder of the save and the downloaded data.</summary>
    public static string StoragePath
    {
        get { return Application.persistentDataPath; }
    }

    /// <summary>The gravity of the current biome and of the pickaxe in hand (9.8 is the normal pull).</summary>
    public static float CurrentBiomeGravity = NormalGravity;
    public static float CurrentPickaxeGravity = NormalGravity;
    /// <summary>The gravity the falling blocks feel: the biome's, scaled by the pickaxe's.</summary>
    public static float CurrentGravity { get; private set; } = NormalGravity;

    /// <summary>While set, hits do not break blocks (a cut scene runs).</summary>
    public static bool isBlockBreakDisabled;
    /// <summary>While set, a tap does not swing the pickaxe.</summary>
    public static bool isPickSwingDisabled;

    static int gfxQuality = 2;

    /// <summary>0 low, 1 medium, 2 high; setting it raises QualityChange.</summary>
    public static int gfxQualitySetting
    {
        get { return gfxQuality; }
        set
        {
            gfxQuality = value;
            if (QualityChange != null)
                QualityChange();
        }
    }

    /// <summary>Combines the biome's and the pickaxe's gravity and tells the listeners.</summary>
    public static void UpdateGravity()
    {
        CurrentGravity = CurrentBiomeGravity * CurrentPickaxeGravity / NormalGravity;
        Physics.gravity = new Vector3(0f, -CurrentGravity, 0f);
        if (GravityChanged != null)
            GravityChanged();
    }

    static ObscuredBool[] NewBiomeFlags()
    {
        var flags = new ObscuredBool[BiomeCount];
        flags[(int)Biomes.Plain] = true;
        return flags;
    }

    static ObscuredInt[] NewPickaxeLevels()
    {
        var levels = new ObscuredInt[PickaxeCount];
        levels[(int)Pickaxe.Wood] = 1;
        return levels;
    }

    static ObscuredBool[] NewPickaxeFlags()
    {
        var flags = new ObscuredBool[PickaxeCount];
        flags[(int)Pickaxe.Wood] = true;
        return flags;
    }

    /// <summary>
    /// A hit on the current block with the pickaxe in hand: its damage, raised by extraDamage (a
    /// fraction) and the ActiveDamage stat, doubled on a critical hit. The picks earned equal the
    /// damage done. An extra hit (isExtra) raises SwingPickEvent, a tap's hit TouchPickEvent. While
    /// the pickaxe power is on the hit breaks its block outright. While the Ocelot's crit buff lasts, every hit is critical.
    /// </summary>
    public static void touchPick(float extraDamage, bool isExtra = false)
    {
        double damage = Damage.CurrentDamage * (1d + extraDamage) + StatController.CalculatedStats[Stat.ActiveDamage];
        bool critical = StatusEffectController.IsStatusEffectActive(StatusSource.OcelotCritBuff) || ResourceManager.rand.NextDouble() < Damage.CurrentCritChance;
        if (critical)
        {
            damage *= Damage.CritMultiplier;
            AudioManager.Play(ResourceManager.AudioLabel.CritActivate);
        }
        double picks = double.IsInfinity(damage) ? Damage.CurrentDamage : damage;
        EarnPicks(picks);
        Action<double, string, bool, double> hitEvent = isExtra ? SwingPickEvent : TouchPickEvent;
        if (hitEvent != null)
            hitEvent(picks, picks.ToString("N0"), critical, damage);
        PickaxePowerController.AddCharge();
        BlockLevelManager.Instance.BlockLevelHit(PickaxePowerController.InstantBlockBreakEnabled ? -1d : damage);
    }

    /// <summary>
    /// Adds quantity × multiplier of the block to what the player has and has ever had.
    /// isFromBlockBreak tells a mined block from one that was awarded; showPopup asks for the
    /// inventory pop-up.
    /// </summary>
    public static void AddBlockToInventory(BlockIndex block, int quantity, bool isFromBlockBreak = true, int multiplier = 1, bool showPopup = true)
    {
        int amount = quantity * multiplier;
        activeBlockInventory[(int)block] += amount;
        totalBlockInventory[(int)block] += amount;
        RecordsController.IncrementRecord(Record.LifetimeBlocks, amount);
        if (BlockAddedEvent != null)
            BlockAddedEvent(block, amount);
    }

    public static void RemoveBlockFromInventory(BlockIndex block, int quantity)
    {
        activeBlockInventory[(int)block] -= quantity;
        if (OnBlockSpentEvent != null)
            OnBlockSpentEvent();
    }

    /// <summary>
    /// Pays the cost in its currency (blocks, runic, ender pearls or artifact dust) when the
    /// player has enough; otherwise nothing changes and false is returned.
    /// </summary>
    public static bool AttemptToSpendCurrency(ItemCost cost, string source)
    {
        return cost.AttemptPurchase();
    }

    /// <summary>Works out what the owned equipment items and the biome items collected produce per second, and the prestige cost that follows it.</summary>
    public static void updatePPS()
    {
        PickSyncController.ClearPPSCache();
        double pps = 0d;
        foreach (PPSEquipmentData equipment in Fentetix.ScriptableSingleton<PPSEquipmentManagerData>.Instance.ppsEquipmentDataCollection)
            foreach (PPSItem item in equipment.ppsEquipments)
                if (ppsItemLevels.ContainsKey(item.itemId))
                    pps += PPSGear.GetPPSrateForItem(item, ppsItemLevels[item.itemId]);
        foreach (BiomeItem item in Enum.GetValues(typeof(BiomeItem)))
            pps += PPSBiomeItems.GetPPSrateForItem(item, biomeItems[(int)item]);
        if (MythicalBlockController.MythicalItemDefinitions != null)
            pps += MythicalBlockController.GetTotalMythicalPPSItemValues();
        // The owned seasonal treasures add their percentPPSBoost per level owned.
        double boost = 0d;
        foreach (PPSItem item in Fentetix.ScriptableSingleton<PPSItemManagerData>.Instance.allSeasonalItems)
            boost += item.percentPPSBoost * item.GetLevel();
        producedPPS = pps * (1d + boost);
        PrestigeController.UpdatePrestigeCost();
    }

    public static void EarnPicks(double picks)
    {
        currentPicks += picks;
        RecordsController.IncrementRecord(Record.LifetimePicks, picks);
    }

    public static void SpendPicks(double picks)
    {
        currentPicks -= picks;
    }

    // ---- Accounts, services and the subscriber's state ----

    const string CustomIDKey = "CustomID";

    /// <summary>
    /// The custom ID this device logs in to the game's server with; empty until the device has
    /// one. It is kept in PlayerPrefs (saved with them), so the next start logs into the same account.
    /// </summary>
    public static string CustomID
    {
        get { return UnityEngine.PlayerPrefs.GetString(CustomIDKey, ""); }
        set { UnityEngine.PlayerPrefs.SetString(CustomIDKey, value ?? ""); }
    }

    /// <summary>The account the game is logged into on the server; empty before the first login.</summary>
    public static string playfabID = "";
    /// <summary>The player's own ID, given to the ad network.</summary>
    public static string userID = "";
    /// <summary>True while the account is synced with a social login.</summary>
    public static bool accountSyncedFB;
    /// <summary>True while an e-mail login is linked to the account.</summary>
    public static bool accountLinkedEmail;

    /// <summary>True once the player answered the achievements sign-in prompt.</summary>
    public static bool AchievementPopUpReply;
    /// <summary>Whether the player allows the platform's achievements; a "no" to the prompt turns it off.</summary>
    public static bool UserAchievementAuth = true;

    /// <summary>The day of the year of the last runic machine watch, and the watches on that day.</summary>
    public static int runicMachineLastDay;
    public static int runicMachineWatchCount;

    /// <summary>True when the game's server no longer accepts this app version.</summary>
    public static bool updateRequired;
    // ---- Progression: skills, prestige, quests ----

    /// <summary>Skill points bought and not yet spent on a skill.</summary>
    public static ObscuredInt skillPointsPending;
    /// <summary>Skill points bought with runic rather than picks.</summary>
    public static ObscuredInt skillPointsPremiumPurchase;
    /// <summary>The prestige (transcend) level of each skill tree, by SkillTree value.</summary>
    public static ObscuredInt[] skillTreePrestigeLevels = new ObscuredInt[Enum.GetValues(typeof(SkillTree)).Length];
    /// <summary>Which quests the HUD tracks: 0 chest, 1 boss, 2 seasonal boss.</summary>
    public static bool[] tempQuestTrackingList = new[] { true, true, false };
    /// <summary>The boss season last seen: whether it runs, its boss's name and its end (unix seconds, -1 none).</summary>
    public static bool lastSeasonalBossActive;
    public static string lastSeasonalBossName = "";
    public static long lastBossSeasonEndTime = -1;

    /// <summary>The support site the about screen's contact button opens.</summary>
    public static string SupportURL()
    {
        return "https://helpdesk.example/support";
    }

    // Store, gear and the pick store

    /// <summary>The picks per second the player earns: the rate updatePPS worked out.</summary>
    public static double picksPS
    {
        get { return rawPPS; }
    }

    /// <summary>Completed tutorials, by TutorialType value.</summary>
    public static bool[] tutorialsCompleted = new bool[Enum.GetValues(typeof(TutorialType)).Length];

    // Furnace, fishing, snowmon
    /// <summary>The fishing rod's part levels, by AquaticController.FishRodPart value.</summary>
    public static int[] fishRodLevelArray = new int[Enum.GetValues(typeof(AquaticController.FishRodPart)).Length];
    /// <summary>Seconds until the snowmon can be built again; 0 or less when it is ready.</summary>
    public static float snowmonVisitTimer;
    /// <summary>The blocks chosen for the snowmon being built.</summary>
    public static List<BlockIndex> snowmonBlockList = new List<BlockIndex>();

    // Chests

    /// <summary>Chests opened, by ChestSize.</summary>
    public static int[] chestsOpened = new int[Enum.GetValues(typeof(ChestSize)).Length];

    /// <summary>Chests granted (rewards, purchases, items) that wait to be opened one after another.</summary>
    public static Queue<ChestSize> chestPendingOpenQueue = new Queue<ChestSize>();

    /// <summary>
    /// Opens the next queued chest unless one is opening now; each opening, once played, opens
    /// the next, until the queue is empty.
    /// </summary>
    public static void ProcessChestPendingQueue()
    {
        if (chestPendingOpenQueue.Count == 0 || ChestController.instance.IsOpening)
            return;
        ChestController.instance.StartChestOpen(chestPendingOpenQueue.Dequeue(), false, false);
    }

    // Call-to-action prompts and promo codes

    /// <summary>The unique ids of the seasonal offers the player was already prompted for.</summary>
    public static List<string> CTAEventIdsSeen = new List<string>();
    /// <summary>The special promo codes the player redeemed (lower case).</summary>
    public static List<string> SpecialAMPCodesRedeemed = new List<string>();

    /// <summary>Shows the pickaxe spinning in as the one just gained and makes it the active pickaxe.</summary>
    public static void PickaxeSpinInAnimation(Pickaxe pickaxe)
    {
        PickaxeController.SwitchPickaxe(pickaxe);
    }

    // Mobs
    /// <summary>Whether the device vibrates when a creep appears.</summary>
    public static bool vibrateCreepEnabled = true;
    /// <summary>Mobs of each season defeated, indexed by the SpecialEvent's value.</summary>
    public static int[] eventMobsDefeated = new int[System.Enum.GetValues(typeof(SpecialEvent)).Length];
    // save
    /// <summary>Set once a save has been loaded in this session; cleared by a game reset.</summary>
    public static bool loadSucceeded;
    /// <summary>When the player first started the game (UTC).</summary>
    public static DateTime firstLaunchDate = DateTime.UtcNow;
    /// <summary>When the game was last saved (UTC); the "while you were away" time counts from it.</summary>
    public static DateTime lastSaveTime = DateTime.UtcNow;
    public static string firstAppVersion = "";
    public static string InstallSource = "";
    public static string InstallAd = "";
    public static string specialEventPayload = "";
    public static string bossQueueList = "";
    public static string lastActiveUniqueEvent = "";
    public static string lastAppVersionIOSRatePrompted = "";
    public static bool AttemptToShowVersionPopup;
    public static bool CloudPopupReply;
    public static bool FBANtrackingSet;
    public static bool IsLuckyPortalPending;
    public static bool tutorialRunicClaimed;
    public static bool checkedForContraptionUpdatePopup;
    public static bool hasSeenSunOverheatPopup;
    public static bool pushTokenRegistered;
    public static bool ampCodesPromptShown;
    public static bool subRenewalDismissed;
    public static bool rateDisabled;
    /// <summary>Settings.</summary>
    public static bool audioEnabled = true;
    public static float audioVolume = 1f;
    public static bool googlecloudenabled = true;
    public static bool vibrateEnabled = true;
    public static bool shadowsEnabled = true;
    public static bool batterySaverEnabled;
    public static bool vsyncEnabled;
    public static bool chestNotifEnabled = true;
    public static bool hopperNotifEnabled = true;
    public static bool bossNotifEnabled = true;
    public static bool abilityNotifEnabled = true;
    public static bool furnaceNotifEnabled = true;
    public static bool isPickUpgradeFXDisabled;
    public static bool audioBlockBreakDisabled;
    public static int timeTravelCount;
    public static int FreeChestRunicCycleIndex;
    public static int daysRewardedStreak;
    public static int lastDailyDayRewarded;
    public static int maxRewardStreak;
    public static int specialOfferNextPrompt;
    public static int friendPickaxeInviteProgress;
    public static int lastBossSeasonId = -1;
    public static int BossSeasonKills;
    public static int pickFeatureHighlightNextPrompt;
    public static int bossRushBestTimeLeaderboardId;
    public static int lastSyncImportantPopupDay;
    public static int ratePopUpDayOfYear;
    public static int eventExpiringModalDayShown;
    public static long lastPurchaseDateUnix = -1;
    public static float boostSecondsRemaining;
    public static float bossRushTimer;
    public static int bossRushLosses;
    public static float CurrentLuckyPortalHealthRemain;
    public static DateTime statsPushed = DateTime.MinValue;
    public static DateTime segmentsChecked = DateTime.MinValue;
    public static Struts.RatePopUp RateStatus;
    public static BlockIndex lastSpookyCandyInChest;
    public static ObscuredInt[] bossItemLevels = new ObscuredInt[Enum.GetValues(typeof(Struts.BossPPSItem)).Length];
    public static ObscuredInt[] legacyRelicLevels = new ObscuredInt[4];
    public static ObscuredInt[] ppsCompanionLevels = new ObscuredInt[Enum.GetValues(typeof(Struts.PPSCompanion)).Length];
    public static ObscuredInt[] seasonalItemLevels = new ObscuredInt[Enum.GetValues(typeof(SeasonalItem)).Length];
    public static ObscuredBool[] rareKeyLevels = new ObscuredBool[Enum.GetValues(typeof(RareKey)).Length];
    public static ObscuredBool[] chestTreasures = new ObscuredBool[Enum.GetValues(typeof(Struts.ChestTreasure)).Length];
    public static ObscuredBool[] seasonalTreasures = new ObscuredBool[Enum.GetValues(typeof(SeasonalTreasure)).Length];
    public static int[] totalBlocksBroken = new int[BlockCount];
    public static int[] biomesTimeUnlocked = new int[Enum.GetValues(typeof(Biomes)).Length];
    public static int[] eventChestsOpened = new int[Enum.GetValues(typeof(SpecialEvent)).Length];
    public static int[] lastGemRewardArray = new int[0];
    public static bool[] achievementsEarned = new bool[0];
    public static bool[] GachievementsEarned = new bool[0];
    public static bool[] SteamAchievementsEarned = new bool[0];
    public static bool[] easterUIEggsCollected = new bool[Enum.GetValues(typeof(Struts.EasterEggUILocations)).Length];
    public static List<string> NewsMessagesPopupsSeen = new List<string>();
    public static List<string> offersPurchased = new List<string>();
    public static List<string> eventPopupsSeen = new List<string>();
    public static List<string> pickaxeFeaturesPurchased = new List<string>();
    public static List<string> BossSecretCodes = new List<string>();
    public static List<string> teamSelectionPopupRunicPromotionClaimed = new List<string>();
    public static List<string> VersionPopupsSeen = new List<string>();
    public static EventBadgeSaveData[] eventBadges = new EventBadgeSaveData[0];
    public static List<RewardData> localInboxRewards = new List<RewardData>();
    public static List<AdCostSaveData> adCostsSaveData = new List<AdCostSaveData>();
    public static List<SpecialOfferSaveData> specialOffersTimeActive = new List<SpecialOfferSaveData>();

    /// <summary>
    /// A new game: the player's state goes back to its starting values (the save code calls this
    /// before the reset handlers run and the fresh state is saved).
    /// </summary>
    public static void resetData()
    {
        currentPicks = 0;
        activeBlockInventory = new ObscuredInt[BlockCount];
        totalBlockInventory = new long[BlockCount];
        totalBlocksBroken = new int[BlockCount];
        biomesUnlocked = NewBiomeFlags();
        biomesUnlockedFirstTime = NewBiomeFlags();
        pickaxeLevels = NewPickaxeLevels();
        pickaxesUnlocked = NewPickaxeFlags();
        skillPointsEarned = 0;
        skillPointsPending = 0;
        skillLevels = new ObscuredInt[Enum.GetValues(typeof(SkillType)).Length];
        ppsItemLevels = new Dictionary<string, int>();
        biomeItems = new ObscuredInt[Enum.GetValues(typeof(BiomeItem)).Length];
        tutorialsCompleted = new bool[Enum.GetValues(typeof(TutorialType)).Length];
        chestsOpened = new int[Enum.GetValues(typeof(ChestSize)).Length];
        chestPendingOpenQueue.Clear();
        firstLaunchDate = DateTime.UtcNow;
        lastSaveTime = DateTime.UtcNow;
        timeTravelCount = 0;
        localInboxRewards = new List<RewardData>();
    }

    /// <summary>The picks earned in the given seconds away: the picks per second over that time.</summary>
    public static double CalculatePicksGainFromOfflineSeconds(int seconds)
    {
        return seconds > 0 ? rawPPS * seconds : 0d;
    }

    // store
    /// <summary>The store's rows, as the store screen built them; the store pip reads them.</summary>
    public static List<GearStoreItem> GearStoreItemList = new List<GearStoreItem>();
}
