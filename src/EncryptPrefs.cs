/*
 * Holds a snapshot of the game's saved state as public fields and turns it to and from JSON
 * (PrepareSaveDataForPF, CreateFromJson) or XML bytes (GetSaveFileInBytes, CreateFromBytes). The
 * capturing constructor reads GameData and many static or singleton controllers into the fields,
 * then, as its last step, stores in finalHash a digest built by EncryptSalt from a long
 * concatenation of field values whose set depends on SaveVersion. checkHash later rebuilds that
 * digest from a loaded object and compares it with the stored finalHash, so any change to a hashed
 * value or to the concatenation order makes existing saves fail the check. The parameterless
 * constructor, which both serializers use, first fills fields with ResetNewVariables defaults that
 * parsed values then overwrite. The IsOlderThanV… helpers classify a save version string against
 * the known versions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using M8;
using Newtonsoft.Json;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Names the XML root element; XML written under one root name cannot be read back by a serializer
/// that expects a different one.
/// </summary>
[XmlRoot("Prefs")]
public class EncryptPrefs {
    //SAVE - public [Type] [fieldName]; only add the save fields here
    public Pickaxe activePickaxe;
    public Biomes activeBiome;
    /// <summary>
    /// Set from Application.platform on capture and mixed into stringOne by enum name, so the
    /// platform that wrote a save is part of its hash.
    /// </summary>
    public RuntimePlatform platformID;
    public bool[] biomesUnlocked;
    /// <summary>
    /// Starts empty so EncryptSalt, which joins it unconditionally near its top, never meets null
    /// when neither a loaded save nor ResetNewVariables has set it; it only enters the hash text
    /// from version 6.8 upward.
    /// </summary>
    public bool[] biomesFirstTimeUnlocked = new bool[0];
    public bool[] pickAxesUnlocked;
    public int[] biomeItems;
    public int[] pickaxeLevels;
    public bool[] chestTreasures;
    public bool[] seasonalTreasures;
    public bool[] rareKeyLevels;
    public int[] seasonalItemLevels;
    public int[] bossPPSItemLevels;
    /// <summary>
    /// Filled on capture from GameData through ObscuredConverter.UnobscureIntArray, which yields a
    /// plain int array; it is joined with commas into stringOne.
    /// </summary>
    public int[] activeBlockInventory;
    public int[] legacyRelicLevels;

    public bool updateRequired;
    public bool rateDisabled;

    public int prestigeLevel;
    public int chestsOpened;

    /// <summary>
    /// Joined into stringOne as True/False text; like the other arrays EncryptSalt joins without a
    /// null check, it must be non-null whenever a hash is computed.
    /// </summary>
    public bool[] achievementsEarned;
    public bool[] GachievementsEarned;
    /// <summary>
    /// Saved and loaded but never part of the hash, so changing it leaves finalHash valid.
    /// </summary>
    public bool[] SteamAchievementsEarned = new bool[0];

    public int lastRatePopUpDayOfTheYear;

    public string lastAppVersionIOSRatePrompted;

    public float onFireCoolDown;

    public bool achievementAuth;
    public bool achievementPopup;
    public bool CloudPopupReply;

    public Struts.RatePopUp ratePopupStatus;

    public bool AttemptToShowVersionPopup;
    public List<string> VersionPopupsSeen = new List<string>();

    public bool ampCodesPromptShown;

    public bool accountSyncedFB;
    public bool subRenewalDismissed;
    public bool accountSyncedEmail;
    public DateTime segmentsChecked;
    public DateTime statsPushed;
    public DateTime newsRead;

    /// <summary>
    /// The capturing constructor does not assign this array, so a fresh capture keeps the empty
    /// initializer and hashes it as empty text in the 2.00 block; ResetNewVariables instead sizes
    /// it to the PPSEquipment enum.
    /// </summary>
    public int[] ppsEquipmentLevels = new int[0];

    /// <summary>
    /// Only a loaded save can fill this int form, because captures write the long form on the next
    /// line; both are hashed, the int form inside stringOne and the long form from 5.5 upward.
    /// </summary>
    public int[] totalBlockInventory = new int[0];
    public long[] totalBlockInventoryLong = new long[0];
    public int[] totalBlocksBrokenArray = new int[0];
    public int[] biomesTimeUnlocked = new int[0];
    public int[] specificChestsOpened = new int[0];
    public int[] eventChestsOpened = new int[0];
    public int[] eventMobsDefeated = new int[0];
    /// <summary>
    /// XmlElement only renames the XML element, so XML keeps "TotalPicks" even if the field is
    /// renamed; Json.NET ignores these System.Xml.Serialization attributes and writes the field
    /// name, so renaming a field changes the JSON key.
    /// </summary>
    [XmlElement("TotalPicks")]
    public double totalPicks;
    /// <summary>
    /// Captured from the LifetimeBlocks double record, not from GameData.
    /// </summary>
    [XmlElement("TotalBlocks")]
    public double totalBlocks;
    //Different total picks Copies as safe guard
    [XmlElement("CurrentPicks")]
    public double currentPicks;
    /// <summary>
    /// Neither constructor assigns truePicks or totalPicks, so a capture hashes both as 0;
    /// totalPicks enters stringOne as its value minus 122.
    /// </summary>
    [XmlElement("TruePicks")]
    public double truePicks;

    //Offerwall Eligibility
    [XmlElement("Oick")]
    public bool offerWallEligible;
    //Total Runic Earned
    [XmlElement("Tick")]
    public int totalRunicEarned;
    /// <summary>
    /// Hashed from 2.18 onward, appended right after customID.
    /// </summary>
    [XmlElement("Gick")]
    public int totalRunicEarnedFromOfferwall;
    [XmlElement("Blick")]
    public int iAPsPurchased;
    [XmlElement("Plick")]
    public int validIAPsPurchased;
    [XmlElement("Mick")]
    public bool validatedIAPpurchased;
    [XmlElement("Flick")]
    public int timeTravelCount;
    /// <summary>
    /// Filled together with runicHash by RunicDust.GetCountAndHash on capture; both go into the
    /// 2.00 hash block, so editing the count without recomputing finalHash makes checkHash fail.
    /// </summary>
    [XmlElement("Kick")]
    public int runicDust;
    [XmlElement("Stick")]
    public string runicHash;
    /// <summary>
    /// In the 3.0 block enderPearls and artDust are added as numbers before being appended, so only
    /// their sum reaches the hash: 40 pearls and 60 dust hash like 60 pearls and 40 dust, both
    /// giving "100".
    /// </summary>
    [XmlElement("Eick")]
    public int enderPearls;
    [XmlElement("Jick")]
    public string enderPearlHash;
    [XmlElement("Iick")]
    public int artDust;
    [XmlElement("Lick")]
    public string artDustHash;

    //Persistent Subscription bool
    [XmlElement("Uick")]
    public bool previousSubscriber;

    [XmlElement("Vick")]
    public bool lastSessionSubscribed;

    /// <summary>
    /// ResetNewVariables sets this to null; concatenating a null string in the 1.13 block appends
    /// nothing, so a null guid and an empty guid hash alike.
    /// </summary>
    [XmlElement("Slick")]
    public string user_guid;

    /// <summary>
    /// Hashed from 2.23 onward together with bunnyDefeats.
    /// </summary>
    public bool[] easterUIEggsCollected;
    public int snowmonVisitTimer;
    public bool[] snomonUnlocked;

    public int bossRushTimer;
    public int bossRushLosses;

    /// <summary>
    /// Nothing in this class sets it, so it is false unless a loaded save carries true; it is
    /// hashed as True/False in the 3.0 block.
    /// </summary>
    public bool isBetaSave;
    public bool betaPFSaveBackup;

    /// <summary>
    /// Picks the switch case EncryptSalt enters. The capturing constructor writes "8.1", while a
    /// loaded save keeps the version that wrote it, so its hash is rebuilt with that older field
    /// set.
    /// </summary>
    public string SaveVersion;
    /// <summary>
    /// Hashed in the 2.00 block and used as the first app version when GameData has none recorded.
    /// </summary>
    public string AppVersion;
    public string customID;
    /// <summary>
    /// Stored as the decimal text of a Windows file time (100-nanosecond ticks since 1601 UTC), so
    /// it keeps full tick precision both in the save and inside stringOne.
    /// </summary>
    public string firstLaunch;
    public string lastSaveTime;
    /// <summary>
    /// Joined in the 4.0 block without a null check, so every save at 4.0 or above needs it set.
    /// </summary>
    public int[] lastGemRewardArray;
    public string specialEventList;
    public string bossQueueList;
    public string firstAppVersion;
    public bool tutorialEnabled;
    public bool tutorialRunicClaimed;

    public string currentSMChestCostText;
    public double currentSMChestCost;

    /// <summary>
    /// These stat fields (random PPS item values, crit strikes, blocks broken, glass picks, fire
    /// and creeper counts, chest cost and pending flag, multipliers) are assigned by neither
    /// constructor, so they stay 0 or hold whatever a loaded save carries, yet all of them feed
    /// stringOne.
    /// </summary>
    public int randPPSitem;

    public int randBlockPPSitemIndex;
    public int randPPSitemCost;
    public double critStrikes;
    public double totalBlocksBroken;

    public int glassPicksBroken;
    public bool IsChestPending;
    public bool chestTutorialEnabled;
    public bool ppsTutorialEnabled;
    public bool pickaxeStoreTutEnabled;
    public bool biomeMenuTutEnabled;

    //Analytics purposes
    public bool gamingPlatformLinked;
    public bool facebookLinked;
    public string InstallSource;
    public string InstallAd;
    public bool FBANtrackingSet;

    /// <summary>
    /// Its Serialize() text is appended in the 5.3 block without a null check, so any save at 5.3
    /// or above must carry team data.
    /// </summary>
    public TeamSaveData teamSaveData;

    //Chests facelift
    public int chestFcycle;
    public int chestShuffleSeed;
    public int chestDiscoverIndex;
    public int chestDiscoverProgress;
    public int artifactSlots;
    /// <summary>
    /// Reset to an empty array and replaced on capture by ChestMemory.instance.Serialize(); joined
    /// in the 3.0 block.
    /// </summary>
    public int[] chestMemory;
    public int[] chestTimers;
    public int[] chestSizes;
    public int[] freeChestTimers;
    public int[] artifactSeeds;
    public int[] artifactPower;
    public int[] artifactState;
    public int[] artifactCreateId;
    public bool[] artifactNew;
    public bool[] artifactLocked;
    public int discoveryBlockProgress;
    /// <summary>
    /// Hashed with the format MM/dd/yyyy HH:mm:ss, so sub-second parts of the time do not affect
    /// the hash.
    /// </summary>
    public DateTime discoveryLastProcTime;

    public bool pushNotifcationsEnabled;
    public bool chestNotifEnabled;
    public bool hopperNotifEnabled;
    public bool bossNotifEnabled;
    public bool abilityNotifEnabled;
    public bool furnaceNotifEnabled;
    public bool vibrate;
    public bool shadowsEnabled;
    public bool batterySaverEnabled;
    public bool vibrateCreepEnabled;
    public bool pushNotifPermRequested;
    public bool pushTokenRegistered;
    public bool pushIOSDialogPrompted;
    public bool isPickSwingDisabled;
    public bool isPickUpgradeFXDisabled;
    public bool vSyncEnabled;
    public bool audioBlockBreakDisabled;
    public bool blockBreakEnabled;
    public float audioVolume;
    public int gfxQualitySetting;

    public bool[] tutorialsCompleted;
    public bool[] tutorialStates;
    public bool[] BlockInvBiomeTabsExpanded;
    public bool[] BlockFurnaceBiomeTabsExpanded;

    //Abilities
    public AbilityType LastAbilityUsed;
    /// <summary>
    /// Joined by enum name into the 5.5 block; inside EncryptSalt a local variable of the same name
    /// shadows it, which is why the join reads this.lastAbilitiesUsed.
    /// </summary>
    public List<AbilityType> lastAbilitiesUsed = new List<AbilityType>();

    public int AnvilStackCount;

    /// <summary>
    /// Read from the Bucket ability on capture and passed to
    /// AbilityController.GenerateSerializedString in the 3.0 block.
    /// </summary>
    public BucketAbility.BucketState BucketState;

    /// <summary>
    /// Written last by the capturing constructor and compared by checkHash with a freshly computed
    /// digest; it is stored under the XML element name NotAHash.
    /// </summary>
    [XmlElement("NotAHash")]
    public string finalHash;

    /// <summary>
    /// Scratch buffer for EncryptSalt's concatenation; being private, neither serializer writes it,
    /// and each EncryptSalt call resets it before building.
    /// </summary>
    private string beforeHash;

    //RunicSaleOffered
    [XmlElement("Yick")]
    public bool runicSaleOffered;

    //Runic Sale Enabled
    [XmlElement("Wick")]
    public bool runicSaleEnabled;

    //Runic Earn Rate Threshold
    [XmlElement("rnt")]
    public DateTime runicThreshold;
    /// <summary>
    /// Hashed from 2.14 onward next to totalRunicFound, with runicThreshold appended right after.
    /// </summary>
    [XmlElement("rntf")]
    public int runicFoundInThreshold;

    //Chest Memory
    public int chestMemPickaxe;
    public int chestMemPickaxeLg;
    public int chestMemUpgrade;

    public bool specialOfferClaimed;
    public int brSpecialOfferClaimed;
    public int mlpSpecialOfferClaimed;
    public int spookySpecialOfferClaimed;

    public int harvestOfferSmClaimed;
    public int harvestOfferLgClaimed;
    public int winterOfferSmClaimed;
    public int winterOfferLgClaimed;
    public int brSpecialOffer2019Claimed;

    /// <summary>
    /// Nothing in this class sets it; it is hashed from 1.15 onward right after
    /// validatedIAPpurchased.
    /// </summary>
    [XmlElement("Nick")]
    public bool processingPendingIAPS;

    /// <summary>
    /// Hashed from 1.09 onward, the oldest flag after the SaveVersion group.
    /// </summary>
    public bool magicCrumbs;
    public bool blockDoublerEnabled;
    public int rateDismissCount;
    public int BlockDoublerLevel;
    public int HopperLevel;

    //Pickaxe Powers
    public int potionLevel;
    public int enchantLevel;
    public int tntLevel;
    public int drillLevel;

    /// <summary>
    /// In the 2.00 block the four cooldowns are added as ints before appending, so only their sum
    /// is hashed.
    /// </summary>
    public int potionCoolDown;
    public int enchantCoolDown;
    public int tntCoolDown;
    public int drillCoolDown;

    public int potionUsageCounter;
    public int spellUsageCounter;
    public int tntUsageCounter;
    public int drillUsageCounter;

    //stat tracking
    public int onFireCount;
    public int enderChestsOpened;
    public int totalAdViews;

    /// <summary>
    /// Neither constructor assigns it; it is mixed into stringOne.
    /// </summary>
    public int lastAdDayOfTheYear;

    public int lastShareDayOfTheYear;

    public int totalRunicFound;

    public int bunnyDefeats;

    public int FestiveEggsOpened;
    public int GoldFestiveEggsOpened;

    public int creepersExploded;

    public int ocelotsPetted;
    public int tumbleweedKilled;
    public int starfishKilled;
    public int guardianKilled;

    public int asteroidKilled;
    public int specialOfferNextPrompt;

    public float FuelMultiplier;
    public float LighterMultiplier;

    public float critHitPotionCounter;

    public int eventExpiringModalDayShown;

    /// <summary>
    /// Neither constructor assigns it, and it is hashed only for 8.0 and 8.1 saves, as the first
    /// value of the text.
    /// </summary>
    public long unixLastSelectedTeamTime;
    
    //Beta Picks
    public double pendingPicks;
    public double touchPicks;
    /// <summary>
    /// Captured from GameData.rawPPS and entered into stringOne as the numeric sum picksPS + 42,
    /// e.g. 8 becomes "50".
    /// </summary>
    public double picksPS;
    public long lastPurchaseDateUnix;

    /// <summary>
    /// Neither constructor assigns this array, so it is null unless a loaded save supplies it;
    /// EncryptSalt checks it for null before joining.
    /// </summary>
    public bool[] upgradeItemsUnlocked;

    //Daily Reward
    public int daysRewardedStreak;
    public int lastDailyDayRewarded;
    public int maxRewardStreak;

    //Push Notifs
    public int lastPushDayOfTheYear;
    public int pushDismissCount;

    public int lastSyncImportantPopupDay;

    /// <summary>
    /// Same as upgradeItemsUnlocked: unset by both constructors and null-checked in EncryptSalt
    /// before it feeds stringOne.
    /// </summary>
    public int[] ppsItemLevels;
    public int[] ppsUnlocksLevels;

    //Furnace V2
    public BlockIndex furnaceBlock;
    /// <summary>
    /// Set true only when the furnace is running at capture; otherwise the queue counts and
    /// remaining seconds keep their default 0 on a fresh capture.
    /// </summary>
    public bool furnaceWasActive;
    public int furnaceRemainingSecondsOnOp;
    public int furnaceQueueCount;
    public int furnaceQueueTotal;
    public int furnaceBoostTime;
    public int furnaceBoostLevel;

    /// <summary>
    /// Captured with PPSItemManager.SerializeData(null); from 6.5 onward
    /// PPSItemManager.GetHashedContent(this) adds PPS item content to the hash.
    /// </summary>
    public List<PPSItemSaveData> ppsItems = new List<PPSItemSaveData>();

    public int[] ppsCompanionLevels;

    //Runic Pickaxe
    public int RunicBuildUpForPickaxeExplosion;
    public int SolarPickaxeCharges;
    public int LunarPickaxeCharges;
    public bool HasCollectedRunicFromDark;
    public bool HasCollectedEnderFromDark;
    public bool HasEnteredPencilSecretCode;
    public int enderPearlsFromEnderChestPickaxe;
    public int enderChestsFromEnderChestPickaxe;

    public int mergePickaxeLevel;
    public int mergePickaxeBlockCount;

    /// <summary>
    /// On capture RecordsController.FillSerializedLists fills all three lists by reference, and the
    /// 4.0 hash block hands them back by reference to RecordsController.GenerateSerializedString.
    /// </summary>
    public List<RecordIntData> RecordIntList = new List<RecordIntData>();
    public List<RecordDoubleData> RecordDoubleList = new List<RecordDoubleData>();
    public List<RecordStringData> RecordStringList = new List<RecordStringData>();

    /// <summary>
    /// Joined in the 3.4 block through Select without a null check, so saves at 3.4 or above need a
    /// list here.
    /// </summary>
    public List<SonoPickaxeScript.SonoAudioTracks> SonosTracksListenedTo = new List<SonoPickaxeScript.SonoAudioTracks>();

    public int skillPointsEarned;
    public int skillPointsPending;
    public int skillPointsPremiumPurchase;

    public int[] skillLevels;
    public int[] skillTreePrestigeLevels;

    public List<string> PencilGesturesUnlocked = new List<string>();
    public List<string> DarkPencilGesturesUnlocked = new List<string>();


    /// <summary>
    /// Hashed from 6.0 onward as comma-joined codes; ResetNewVariables replaces it with a new empty
    /// list.
    /// </summary>
    public List<string> SpecialAMPCodesEntered = new List<string>();

    public List<MythicalStruct> mythicalItems = new List<MythicalStruct>();

    public DateTime subStartDate;
    public DateTime subEndDate;
    public DateTime subLastDrawDate;

    /// <summary>
    /// Hashed from 4.5 onward together with the boss season fields.
    /// </summary>
    public string lastSeasonalBossName = "";

    public bool checkedForContraptionUpdatePopup;
    public int runicMachineLastDay;
    public int runicMachineWatchCount;

    public List<string> pickaxeFeaturesPurchased = new List<string>();
    public List<string> segments = new List<string>();

    /// <summary>
    /// Starts with three entries when neither a capture nor a loaded save replaces it; it is not
    /// part of the hash.
    /// </summary>
    public bool[] tempQuestTrackingList = new[] { true, true, false };

    /// <summary>
    /// ResetNewVariables seeds this from GameBalance.gameBalance, so the parameterless constructor,
    /// and with it both loaders, needs that balance object to exist.
    /// </summary>
    public double pickSinkBlocksLeft;
    public int pickSinkFreeRefills;
    public DateTime pickSinkLastBlockEmpty;
    public bool GOCPending;

    //Status Effects
    public List<StatusEffectController.StatusEffectData> StatusEffects = new List<StatusEffectController.StatusEffectData>();

    /// <summary>
    /// Captured from StatusEffectController but not hashed, unlike StatusEffects, which enters the
    /// 4.0 block.
    /// </summary>
    public List<StatusSource> statusEffectsCountdown = new List<StatusSource>();

    //CTAS
    public List<UICTAController.ConditionalCTAData> CTAList = new List<UICTAController.ConditionalCTAData>();

    public int bossBlocks;
    public int bossTimerRemaining;
    public int bossSummons;

    /// <summary>
    /// Captured from PickSyncController.pickSyncBlocks and hashed in the 4.0 block.
    /// </summary>
    public double pickSyncPicks;
    public List<string> BossSecretCodes = new List<string>();

    //Override Boss Presets
    public BossDataStructVO bossOverride;

    /// <summary>
    /// ResetNewVariables sets this and lastPurchaseDateUnix to -1; it is hashed from 4.5 onward.
    /// </summary>
    public long lastBossSeasonEndTime;
    public int lastBossSeasonId;
    public int BossSeasonKills;

    public bool lastSeasonalBossActive;

    /// <summary>
    /// Hashed by enum name from 4.8 onward after spookySpecialOfferClaimed.
    /// </summary>
    public BlockIndex lastSpookyCandyInChest;

    /// <summary>
    /// Turned into hash text by SeasonalBadgeController.GenerateHashString from 5.4 onward; the
    /// empty default gives that call an array when nothing else sets one.
    /// </summary>
    public EventBadgeSaveData[] eventBadges = new EventBadgeSaveData[0];

    public int pickFeatureHighlightNextPrompt;
    public int friendPickaxeInviteProgress;

    public int boostSecondsRemaining;

    /// <summary>
    /// Captured with an int cast of GameData.CurrentLuckyPortalHealthRemain and hashed from 5.4
    /// onward.
    /// </summary>
    public int luckyPortalCurrentHealthRemaining;
    public bool isLuckyPortalPending;

    /// <summary>
    /// Hashed from 5.4 onward as each timer's biome name followed by its seconds, comma-joined.
    /// </summary>
    public List<BiomeTimer> biomeTimers = new List<BiomeTimer>();

    public List<SpecialOfferSaveData> currentSpecialOffers = new List<SpecialOfferSaveData>();

    public List<string> scrollsFound = new List<string>();

    /// <summary>
    /// Appended through Serialize() from 5.6 onward only when not null, and reset to null by
    /// ResetNewVariables.
    /// </summary>
    public EventPayload eventOverride;

    /// <summary>
    /// Private, so neither XmlSerializer nor Json.NET writes it; salt and pepper are mixed into
    /// stringOne in the order salt, pepper, pepper, salt, so changing either value changes the hash
    /// of every save that includes stringOne.
    /// </summary>
    private string salt = "YOUR_SALT";
    private string pepper = "YOUR_PEPPER";

    //AltTeleporter
    public int wasteLandTracker;
    public int skyTracker;
    public int herobrineTracker;
    /// <summary>
    /// Hashed from 5.8 onward; the three teleport trackers above join from 5.7.
    /// </summary>
    public int bossRushBestTimeLeaderboardId;

    /// <summary>
    /// Hashed from 6.5 onward together with the compressor block type and charge.
    /// </summary>
    public bool hasGasCompressed;
    public float currentGasCompressorCharge;
    public BlockIndex currentGasCompressorBlockType;
    /// <summary>
    /// Captured from BuffEventController and hashed from 7.9 onward only when not null.
    /// </summary>
    public BuffStatusEffect buffStatusEffect;

    /// <summary>
    /// Hashed from 7.2 onward; ResetNewVariables sets it back to an empty string.
    /// </summary>
    public string lastEventUniqueId = "";

    // Fav Pickaxes Serialized List
    public List<Pickaxe> FavoritePickaxes = new List<Pickaxe>();

    public List<string> CTASeenEventSpecialOffers = new List<string>();

    /// <summary>
    /// Five slots by default; a capture replaces it with GameData.fishRodLevelArray whatever its
    /// length.
    /// </summary>
    public int[] fishRodLevelArray = new int[5];

    /// <summary>
    /// Each record's SerializeHash text is comma-joined into the hash from 6.7 onward.
    /// </summary>
    public List<TeamTrackSaveData> teamSelectedRecords = new List<TeamTrackSaveData>();
    
    //Unclaimed Inventory
    public List<string> unclaimedInventory = new List<string>();

    // The Garden Serialized Pot Data
    public List<GardenPotState> gardenPotStates = new List<GardenPotState>();

    //Local RDD Reward SO Inbox
    public List<RewardData> localInboxRewards = new List<RewardData>();

    public int lastTabSelectedHeart;

    public bool hasSeenGardenInfoPopup;

    public bool hasSeenSunOverheatPopup;

    /// <summary>
    /// Puts many fields into a starting state: counters to 0, flags to false, text to string.Empty,
    /// dates to DateTime.MinValue, and many arrays to zero-filled arrays sized by the number of
    /// names in a matching enum. It runs from the parameterless constructor before a serializer
    /// overwrites fields, and from EncryptSalt when SaveVersion matches no case. Fields it does not
    /// name keep their declaration initializers or current values.
    /// </summary>
    private void ResetNewVariables() {
        user_guid = null;
        gfxQualitySetting = 2;
        pendingPicks = touchPicks = 0;
        // blockDoublerEnabled is not reset here, so on a fresh object this yields 0, while in
        // EncryptSalt's fallback it yields 1 when a loaded save had the flag set.
        iAPsPurchased = blockDoublerEnabled ? 1 : 0;
        validIAPsPurchased = timeTravelCount = totalAdViews = daysRewardedStreak = lastDailyDayRewarded = maxRewardStreak = 0;
        tntLevel = potionLevel = enchantLevel = drillLevel = tntCoolDown = potionCoolDown = enchantCoolDown = drillCoolDown = 0;
        runicDust = BlockDoublerLevel = prestigeLevel = totalRunicEarned = HopperLevel = totalRunicEarnedFromOfferwall = 0;
        ocelotsPetted = tumbleweedKilled = starfishKilled = guardianKilled = asteroidKilled = enderPearls = artDust = 0;
        skillPointsEarned = skillPointsPending = potionUsageCounter = spellUsageCounter = tntUsageCounter = drillUsageCounter = 0;
        chestMemPickaxe = chestMemUpgrade = chestMemPickaxeLg = FestiveEggsOpened = GoldFestiveEggsOpened = bunnyDefeats = boostSecondsRemaining = 0;
        totalRunicFound = runicFoundInThreshold = furnaceRemainingSecondsOnOp = furnaceQueueCount = furnaceQueueTotal = furnaceBoostTime = furnaceBoostLevel = 0;
        chestShuffleSeed = chestDiscoverIndex = chestDiscoverProgress = artifactSlots = chestFcycle = 0;
        discoveryBlockProgress = brSpecialOfferClaimed = friendPickaxeInviteProgress = mlpSpecialOfferClaimed = spookySpecialOfferClaimed = brSpecialOffer2019Claimed = 0;
        discoveryLastProcTime = DateTime.MinValue;

        updateRequired = validatedIAPpurchased = chestNotifEnabled = runicSaleOffered = runicSaleEnabled = offerWallEligible = magicCrumbs = accountSyncedFB = tutorialRunicClaimed = specialOfferClaimed = false;
        betaPFSaveBackup = previousSubscriber = lastSessionSubscribed = false;

        runicHash = customID = AppVersion = specialEventList = enderPearlHash = artDustHash = bossQueueList = string.Empty;

        // Enum.GetNames gives one slot per enum name, so an enum with 20 names yields 20 zeros;
        // names that share a value still count separately.
        pickaxeLevels = new int[Enum.GetNames(typeof(Pickaxe)).Length];
        biomeItems = new int[Enum.GetNames(typeof(BiomeItem)).Length];
        ppsEquipmentLevels = new int[Enum.GetNames(typeof(PPSEquipment)).Length];
        ppsCompanionLevels = new int[Enum.GetNames(typeof(Struts.PPSCompanion)).Length];

        seasonalItemLevels = new int[Enum.GetNames(typeof(SeasonalItem)).Length];
        bossPPSItemLevels = new int[Enum.GetNames(typeof(Struts.BossPPSItem)).Length];
        chestTreasures = new bool[Enum.GetNames(typeof(Struts.ChestTreasure)).Length];
        seasonalTreasures = new bool[Enum.GetNames(typeof(SeasonalTreasure)).Length];
        rareKeyLevels = new bool[Enum.GetNames(typeof(RareKey)).Length];
        easterUIEggsCollected = new bool[Enum.GetNames(typeof(Struts.EasterEggUILocations)).Length];

        snowmonVisitTimer = 0;
        snomonUnlocked = new bool[Enum.GetNames(typeof(SnomonData.SnoMonRarity)).Length];

        skillLevels = new int[Enum.GetNames(typeof(SkillType)).Length];
        skillTreePrestigeLevels = new int[Enum.GetNames(typeof(SkillTree)).Length];

        runicThreshold = DateTime.MinValue;

        segmentsChecked = DateTime.MinValue;
        statsPushed = DateTime.MinValue;
        newsRead = DateTime.MinValue;

        // Four chest slots here; a capture replaces both arrays with whatever lengths
        // ChestController returns.
        chestTimers = new int[4];
        chestSizes = new int[4];
        for (int i = 0; i < 4; i++)
        {
            chestTimers[i] = -2;
            chestSizes[i] = 0;
        }

        freeChestTimers = new int[1];

        // Four relic slots by default; the capture takes its length from
        // GameData.legacyRelicLevels.
        legacyRelicLevels = new int[4];
        chestMemory = new int[0];

        // The artifact arrays start empty so the joins in the 3.0 hash block see arrays rather
        // than null.
        artifactPower = new int[0];
        artifactSeeds = new int[0];
        artifactState = new int[0];
        artifactNew = new bool[0];
        artifactCreateId = new int[0];
        artifactLocked = new bool[0];

        pickSyncPicks = 0;
        bossTimerRemaining = bossBlocks = bossSummons = 0;

        harvestOfferSmClaimed = harvestOfferLgClaimed = winterOfferSmClaimed = winterOfferLgClaimed = 0;
        // Reads the static balance object, so a null GameBalance.gameBalance makes this line throw
        // NullReferenceException.
        pickSinkBlocksLeft = GameBalance.gameBalance.pickSinkBlocksLeft;

        pickSinkFreeRefills = SolarPickaxeCharges = LunarPickaxeCharges = runicMachineWatchCount = runicMachineLastDay = 0;

        pickSinkLastBlockEmpty = subStartDate = subEndDate = subLastDrawDate = DateTime.MinValue;

        PencilGesturesUnlocked = new List<string>();
        DarkPencilGesturesUnlocked = new List<string>();
        SpecialAMPCodesEntered = new List<string>();

        HasCollectedRunicFromDark = HasCollectedEnderFromDark = HasEnteredPencilSecretCode = false;

        // Both fields are long, so the chained assignment stores -1 in each.
        lastBossSeasonEndTime = lastPurchaseDateUnix = -1;
        lastBossSeasonId = -1;
        BossSeasonKills = 0;

        // These lists are declared after this method, but field initializers all run before any
        // constructor body, so assigning them here replaces the initializer values.
        newsMessagesPopupsSeen = new List<string>();
        missionGoals = new List<MissionGoalSaveData>();
        eventBadges = new EventBadgeSaveData[0];
        teamSelectionPopupRunicPromotionClaimed = new List<string>();
        adCostItemsWatched = new List<AdCostSaveData>();
        eventExpiringModalDayShown = 0;
        biomeTimers = new List<BiomeTimer>();
        currentSpecialOffers = new List<SpecialOfferSaveData>();
        eventOverride = null;

        accountSyncedEmail = false;
        lastEventUniqueId = "";
        gardenPotStates = new List<GardenPotState>();
        localInboxRewards = new List<RewardData>();

        scrollsFound = new List<string>();
    }

    /// <summary>
    /// Hashed from 5.2 onward as comma-joined message ids.
    /// </summary>
    public List<string> newsMessagesPopupsSeen = new List<string>();

    public bool audioEnabled = true;
    public bool googlecloudEnabled = true;

    public List<string> offersPurchased = new List<string>();
    public List<string> eventPopupsSeen = new List<string>();
    public List<MissionGoalSaveData> missionGoals = new List<MissionGoalSaveData>();
    public List<string> teamSelectionPopupRunicPromotionClaimed = new List<string>();
    public List<AdCostSaveData> adCostItemsWatched = new List<AdCostSaveData>();
    /// <summary>
    /// Fixed at five slots; the capture loop writes one entry per AbilityController equip slot, so
    /// more than five slots there would throw.
    /// </summary>
    public int[] AbilityCooldowns = new int[5];
    public List<AbilitySlotStruct> ArtifactAdditionalSlots = new List<AbilitySlotStruct>();
    public List<AbilitySlotStruct> AbilityAdditionalSlots = new List<AbilitySlotStruct>();
    public List<AbilityContainerStruct> AbilityContainers = new List<AbilityContainerStruct>();
    /// <summary>
    /// Same fixed length of five as AbilityCooldowns; entries never written keep the default enum
    /// value.
    /// </summary>
    public AbilityType[] AbilitiesEquipped = new AbilityType[5];

    //Default Serializer Constructor - Deserialize this 
    public EncryptPrefs() {
        // XmlSerializer and Json.NET build the object through this constructor, so any field
        // missing from older save data keeps the value set here rather than the type default.
        ResetNewVariables();
    }

    /// <summary>
    /// Copies the live game state into fields and finishes by hashing it; the save paths call it
    /// with an argument, which selects this overload over the parameterless one. ResetNewVariables
    /// is not called, so fields not assigned below keep their declaration initializers. Every
    /// controller instance it touches must exist, or the constructor throws.
    /// </summary>
    public EncryptPrefs(bool active = true) //this is the proper way to save
    {
        platformID = Application.platform;

        //Personal stats
        user_guid = GameData.userID;
        customID = GameData.CustomID;
        accountSyncedFB = GameData.accountSyncedFB;
        accountSyncedEmail = GameData.accountLinkedEmail;

        InstallSource = GameData.InstallSource;
        InstallAd = GameData.InstallAd;

        //Save Meta
        SaveVersion = "8.1";
        // Each save version has a fixed field set in EncryptSalt, so adding a hashed field goes
        // with a new SaveVersion value here and a new switch case that falls through to "8.1".
        AppVersion = "5.11.09";

        currentPicks = GameData.currentPicks;
        activePickaxe = PickaxeController.ActivePickaxe;
        activeBiome = BiomeController.CurrentBiome.biomeLocation;
        // ObscuredConverter turns GameData's arrays into plain int and bool arrays, which both
        // serializers and the hash joins can handle as ordinary values.
        activeBlockInventory = ObscuredConverter.UnobscureIntArray(GameData.activeBlockInventory);
        totalBlockInventoryLong = GameData.totalBlockInventory;
        totalBlocksBrokenArray = GameData.totalBlocksBroken;
        biomesTimeUnlocked = GameData.biomesTimeUnlocked;
        eventChestsOpened = GameData.eventChestsOpened;
        eventMobsDefeated = GameData.eventMobsDefeated;
        specificChestsOpened = GameData.chestsOpened;

        rareKeyLevels = ObscuredConverter.UnobscureBoolArray(GameData.rareKeyLevels);
        bossPPSItemLevels = ObscuredConverter.UnobscureIntArray(GameData.bossItemLevels);

        //New PPS items storage
        ppsItems = PPSItemManager.SerializeData(null);

        // Lifetime counts come from RecordsController records rather than from GameData.
        chestsOpened = RecordsController.GetIntRecord(Record.ChestsOpened);
        totalBlocks = RecordsController.GetDoubleRecord(Record.LifetimeBlocks);
        validIAPsPurchased = RecordsController.GetIntRecord(Record.IAPsPurchasedValid);

        achievementsEarned = GameData.achievementsEarned;
        GachievementsEarned = GameData.GachievementsEarned;
        SteamAchievementsEarned = GameData.SteamAchievementsEarned;
        pickAxesUnlocked = ObscuredConverter.UnobscureBoolArray(GameData.pickaxesUnlocked);
        pickaxeLevels = ObscuredConverter.UnobscureIntArray(GameData.pickaxeLevels);
        biomesUnlocked = ObscuredConverter.UnobscureBoolArray(GameData.biomesUnlocked);
        biomesFirstTimeUnlocked = ObscuredConverter.UnobscureBoolArray(GameData.biomesUnlockedFirstTime);
        biomeItems = ObscuredConverter.UnobscureIntArray(GameData.biomeItems);

        //SKILLS
        skillLevels = ObscuredConverter.UnobscureIntArray(GameData.skillLevels);
        skillTreePrestigeLevels = ObscuredConverter.UnobscureIntArray(GameData.skillTreePrestigeLevels);
        skillPointsEarned = (int)GameData.skillPointsEarned;
        skillPointsPending = (int)GameData.skillPointsPending;
        skillPointsPremiumPurchase = (int)GameData.skillPointsPremiumPurchase;

        legacyRelicLevels = ObscuredConverter.UnobscureIntArray(GameData.legacyRelicLevels);
        boostSecondsRemaining = (int)GameData.boostSecondsRemaining;

        ppsCompanionLevels = ObscuredConverter.UnobscureIntArray(GameData.ppsCompanionLevels);
        seasonalItemLevels = ObscuredConverter.UnobscureIntArray(GameData.seasonalItemLevels);
        chestTreasures = ObscuredConverter.UnobscureBoolArray(GameData.chestTreasures);
        seasonalTreasures = ObscuredConverter.UnobscureBoolArray(GameData.seasonalTreasures);

        timeTravelCount = GameData.timeTravelCount;

        firstAppVersion = GameData.firstAppVersion;
        // Null or empty means GameData has no first version recorded, so the AppVersion assigned
        // above is used; this needs AppVersion to be set earlier in the constructor.
        if (string.IsNullOrEmpty(firstAppVersion))
            firstAppVersion = AppVersion;

        // Both times are stored as Windows file time text, e.g. DateTime.FromFileTimeUtc can turn
        // the parsed number back into a UTC time.
        firstLaunch = GameData.firstLaunchDate.ToFileTimeUtc().ToString();

        lastSaveTime = GameData.lastSaveTime.ToFileTimeUtc().ToString();

        lastPurchaseDateUnix = GameData.lastPurchaseDateUnix;

        newsMessagesPopupsSeen = GameData.NewsMessagesPopupsSeen;

        specialEventList = GameData.specialEventPayload;
        eventOverride = EventController.EventOverride;
        bossQueueList = GameData.bossQueueList;

        updateRequired = GameData.updateRequired;

        // Each call fills a count and its matching hash text through out parameters; both reach
        // the hash blocks for their versions.
        RunicDust.GetCountAndHash(out runicDust, out runicHash);
        EnderPearls.GetCountAndHash(out enderPearls, out enderPearlHash);
        ArtifactDust.GetCountAndHash(out artDust, out artDustHash);

        prestigeLevel = PrestigeController.Level;

        previousSubscriber = SubscriptionIAPController.PreviousSubscriber;
        // Uses the live subscription state when the server has verified it, otherwise carries
        // forward the value from the last save.
        lastSessionSubscribed = SubscriptionIAPController.ServerVerified ? SubscriptionIAPController.IsSubscribed : SubscriptionIAPController.LastSaveSubscribed;

        //Chest Memory
        chestMemory = ChestMemory.instance.Serialize();

        //Free Chest Timers
        freeChestTimers = ChestController.instance.GetSerializedFreeTimerData();

        //Chest Timers
        chestTimers = ChestController.instance.GetSerializedTimerData();
        // Chest sizes, shuffle seed and discover index come from the same ChestController instance
        // as the timers above.
        chestSizes = ChestController.instance.GetSerializedChestSize();
        chestShuffleSeed = ChestController.instance.chestShuffleSeed;
        chestDiscoverIndex = ChestController.instance.chestDiscoverIndex;
        chestDiscoverProgress = ChestDiscoverController.instance.wallBrokenProgress;

        chestFcycle = GameData.FreeChestRunicCycleIndex;

        easterUIEggsCollected = GameData.easterUIEggsCollected;
        snowmonVisitTimer = (int)GameData.snowmonVisitTimer;
        snomonUnlocked = SnomonData.snomonUnlocked;

        bossRushTimer = (int)GameData.bossRushTimer;
        bossRushLosses = (int)GameData.bossRushLosses;

        lastEventUniqueId = GameData.lastActiveUniqueEvent;

        //Artifacts
        artifactPower = ArtifactController.instance.SerializeArtifactPowerLevels();
        artifactCreateId = ArtifactController.instance.SerializeArtifactRollVersions();
        artifactSeeds = ArtifactController.instance.SerializeArtifactSeeds();
        artifactState = ArtifactController.instance.SerializeArtifactStates();
        artifactSlots = ArtifactController.instance.artifactSlotsUnlocked;
        artifactNew = ArtifactController.instance.SerializeArtifactNew();
        artifactLocked = ArtifactController.instance.SerializeArtifactLocked();
        ArtifactAdditionalSlots = ArtifactController.instance.SerializeArtifactSlots();

        //Abilities
        AbilityContainers = AbilityController.SerializeAbilityContainers();
        AbilityAdditionalSlots = AbilityController.SerializeAbilitySlots();

        lastAbilitiesUsed = AbilityController.lastAbilitiesSerialize();
        // Walks the controller's equip slots: an empty slot is saved as AbilityType.None with
        // cooldown 0, a filled one as its ability and current cooldown.
        for (int i = 0; i < AbilityController.AbilitiesEquipped.Length; i++) {
            if (AbilityController.AbilitiesEquipped[i] != null) {
                AbilitiesEquipped[i] = AbilityController.AbilitiesEquipped[i].CurrentAbility;
                AbilityCooldowns[i] = AbilityController.AbilitiesEquipped[i].CoolDown;
            }
            else {
                AbilitiesEquipped[i] = AbilityType.None;
                AbilityCooldowns[i] = 0;
            }
        }

        // If no ability has been used, LastAbilityUsed keeps the enum's default value.
        if (AbilityController.LastAbilityUsed != null)
            LastAbilityUsed = AbilityController.LastAbilityUsed.CurrentAbility;

        //Anvil Casting
        AnvilStackCount = AbilityController.AbilityCollection[AbilityType.LightningStrike].StackableUsageLevel;

        //Bucket Ability
        BucketState = (AbilityController.AbilityCollection[AbilityType.Bucket] as BucketAbility).CurrentBucketState;

        //Gas Compressor
        hasGasCompressed = AbilityController.AbilityCollection[AbilityType.GasCompressor].HasGasCompressed;
        // These lines index AbilityCollection by LightningStrike, Bucket and GasCompressor and
        // expect entries for each; the Bucket line casts with as, so a non-BucketAbility entry
        // yields null and the member access throws.
        currentGasCompressorCharge = AbilityController.AbilityCollection[AbilityType.GasCompressor].FillPercentLevel;
        currentGasCompressorBlockType = AbilityController.AbilityCollection[AbilityType.GasCompressor].currentBlockFilledWith;

        //Records Serialization
        RecordsController.FillSerializedLists(ref RecordIntList, ref RecordDoubleList, ref RecordStringList);

        //Furnace Related
        if (FurnaceController.FurnaceActive) {
            furnaceWasActive = true;
            furnaceBlock = FurnaceController.Instance.CurrentOperation.CraftedBlock;
            furnaceQueueCount = FurnaceController.CraftQueueSize;
            furnaceQueueTotal = FurnaceController.CraftQueueTotalSize;
            // Mathf.FloorToInt drops the fraction, e.g. 12.9 remaining seconds is saved as 12.
            furnaceRemainingSecondsOnOp = Mathf.FloorToInt(FurnaceController.Instance.CurrentOperation.RemainingCraftTime);
        }
        else {
            // With the furnace idle only the selected block is kept, and furnaceWasActive stays
            // false.
            furnaceBlock = FurnaceController.SelectedBlock;
        }

        // Boost time and level are saved whether or not the furnace is running.
        furnaceBoostTime = FurnaceController.Instance.AdBoostDurationSec;
        furnaceBoostLevel = (int) FurnaceController.Instance.BoostLevel;

        //Daily Reward
        daysRewardedStreak = GameData.daysRewardedStreak;
        lastDailyDayRewarded = GameData.lastDailyDayRewarded;
        maxRewardStreak = GameData.maxRewardStreak;

        // Stored as GameData's array, which the 4.0 hash block joins without a null check.
        lastGemRewardArray = GameData.lastGemRewardArray;

        //Sono Pickaxe
        SonosTracksListenedTo = PickaxeController.SonosTracksHeard;

        //Runic Pickaxe
        RunicBuildUpForPickaxeExplosion = RunicPickaxeScript.RunicBuildUpForPickaxeExplosion;

        //Solar PIckaxe Charge
        SolarPickaxeCharges = SolarPickaxeScript.CurrentCharges;
        // Solar and lunar charges are both hashed in the 4.0 block, right after stringOne.
        LunarPickaxeCharges = LunarPickaxeScript.CurrentCharges;

        // The same serializer is called once per pencil pickaxe type to get two separate gesture
        // lists.
        PencilGesturesUnlocked = PencilPickaxeScript.SerializeListOfGesturesUnlocked(Pickaxe.MagicPencil);
        DarkPencilGesturesUnlocked = PencilPickaxeScript.SerializeListOfGesturesUnlocked(Pickaxe.DarkMagicPencil);

        //Ender Chest Pickaxe Chests / Pearls Serialized 
        enderPearlsFromEnderChestPickaxe = EnderChestPickaxeScript.EnderPearlsUnlocked;
        enderChestsFromEnderChestPickaxe = EnderChestPickaxeScript.EnderChestsOpened;

        //Dark Pencil / Pencil Codes
        HasCollectedRunicFromDark = PencilPickaxeScript.HasReceivedRunic;
        HasCollectedEnderFromDark = PencilPickaxeScript.HasReceivedEnderPearls;
        HasEnteredPencilSecretCode = PencilPickaxeScript.HasEnteredPencilCode;

        //Subscription Info
        subStartDate = SubscriptionIAPController.SubStartDate;
        subEndDate = SubscriptionIAPController.SubEndDate;
        subLastDrawDate = EliteSubController.LastCollectDate;

        //Discovery Pickaxe
        discoveryBlockProgress = DiscoveryController.discoveryBlockProgress;
        discoveryLastProcTime = DiscoveryController.discoveryLastProcTime;

        //Pick Sink
        pickSinkBlocksLeft = PickSyncController.m_blocksLeft;
        pickSinkLastBlockEmpty = PickSyncController.m_LastBlockEmpty;
        pickSinkFreeRefills = (int) PickSyncController.m_freeRefills;
        pickSyncPicks = PickSyncController.pickSyncBlocks;

        //Runic Sale
        tutorialRunicClaimed = GameData.tutorialRunicClaimed;
        specialOfferNextPrompt = GameData.specialOfferNextPrompt;
        offersPurchased = GameData.offersPurchased;
        eventPopupsSeen = GameData.eventPopupsSeen;

        mythicalItems = MythicalBlockController.SerializeMythicItems();
        GOCPending = MythicalBlockController.GiftOfConquerorPending;

        checkedForContraptionUpdatePopup = GameData.checkedForContraptionUpdatePopup;
        runicMachineLastDay = GameData.runicMachineLastDay;
        runicMachineWatchCount = GameData.runicMachineWatchCount;

        StatusEffects = StatusEffectController.Serialize();
        statusEffectsCountdown = StatusEffectController.statusEffectsBeingCountedDown;
        CTAList = UICTAController.Serialize();

        friendPickaxeInviteProgress = GameData.friendPickaxeInviteProgress;

        // Boss season fields feed the 4.5 and 6.3 hash blocks.
        lastBossSeasonEndTime = GameData.lastBossSeasonEndTime;
        lastBossSeasonId = GameData.lastBossSeasonId;
        BossSeasonKills = GameData.BossSeasonKills;
        lastSeasonalBossName = GameData.lastSeasonalBossName;
        lastSeasonalBossActive = GameData.lastSeasonalBossActive;
        lastSpookyCandyInChest = GameData.lastSpookyCandyInChest;

        // The found scroll placements are hashed from 7.5 onward.
        scrollsFound = ScrollEventController.placementsFound;

        pickFeatureHighlightNextPrompt = GameData.pickFeatureHighlightNextPrompt;
        pickaxeFeaturesPurchased = GameData.pickaxeFeaturesPurchased;
        
        // Segment ids are comma-joined into the 4.7 hash block.
        segments = SegmentController.GetAllSegmentIDs();
        
        picksPS = GameData.rawPPS;
        
        teamSaveData = TeamManager.TeamSelectedSaveData;

        // The int cast drops any fractional health before it is hashed.
        luckyPortalCurrentHealthRemaining = (int)GameData.CurrentLuckyPortalHealthRemain;
        isLuckyPortalPending = GameData.IsLuckyPortalPending;
        bossRushBestTimeLeaderboardId = GameData.bossRushBestTimeLeaderboardId;

        wasteLandTracker = TeleportAbility.wasteLandTracker;
        skyTracker = TeleportAbility.skyTracker;
        herobrineTracker = TeleportAbility.herobrineTracker;

        fishRodLevelArray = GameData.fishRodLevelArray;

        teamSelectedRecords = TeamManager.teamTrackSaveDataList;

        // Unclaimed items are saved as strings and comma-joined into the hash from 6.7 onward.
        unclaimedInventory = InventoryController.GetUnclaimedItemsString();

        lastTabSelectedHeart = UIHeartEventScreen.LastTabIndexMarked;
        // GardenController.instance must exist at capture; its pot states are hashed from 7.4
        // onward.
        hasSeenGardenInfoPopup = GardenController.instance.hasSeenGardenInfoPopup;
        hasSeenSunOverheatPopup = GameData.hasSeenSunOverheatPopup;
        gardenPotStates = GardenController.instance.gardenPotStates;
        localInboxRewards = GameData.localInboxRewards;

        SpecialAMPCodesEntered = GameData.SpecialAMPCodesRedeemed; 

        bossOverride = BossControllerNew.bossOverrideData;

        mergePickaxeBlockCount = MergeCrafterPickaxeScript.MergePickaxeBlockQuantity;
        mergePickaxeLevel = MergeCrafterPickaxeScript.MergePickaxeLevel;

            //setting
            audioEnabled = GameData.audioEnabled;
            // The settings and UI flags from here down to CloudPopupReply are saved but not
            // hashed, so editing them keeps finalHash valid; missionGoals and eventBadges among
            // them do feed the hash, and onFireCoolDown feeds stringOne.
            audioVolume = GameData.audioVolume;
            googlecloudEnabled = GameData.googlecloudenabled;
            vibrate = GameData.vibrateEnabled;
            vibrateCreepEnabled = GameData.vibrateCreepEnabled;
            shadowsEnabled = GameData.shadowsEnabled;
            batterySaverEnabled = GameData.batterySaverEnabled;
            vSyncEnabled = GameData.vsyncEnabled;
            chestNotifEnabled = GameData.chestNotifEnabled;
            hopperNotifEnabled = GameData.hopperNotifEnabled;
            bossNotifEnabled = GameData.bossNotifEnabled;
            abilityNotifEnabled = GameData.abilityNotifEnabled;
            furnaceNotifEnabled = GameData.furnaceNotifEnabled;
            blockBreakEnabled = GameData.isBlockBreakDisabled;
            isPickSwingDisabled = GameData.isPickSwingDisabled;
            isPickUpgradeFXDisabled = GameData.isPickUpgradeFXDisabled;
            audioBlockBreakDisabled = GameData.audioBlockBreakDisabled;
            gfxQualitySetting = GameData.gfxQualitySetting;

            tutorialsCompleted = GameData.tutorialsCompleted;
            BlockInvBiomeTabsExpanded = UIBlockInventoryTab.biomeTabExpanded;
            BlockFurnaceBiomeTabsExpanded = UIFurnaceBlockSelectScreen.biomeTabExpanded;

            pushTokenRegistered = GameData.pushTokenRegistered;

            lastSyncImportantPopupDay = GameData.lastSyncImportantPopupDay;

            ampCodesPromptShown = GameData.ampCodesPromptShown;
            subRenewalDismissed = GameData.subRenewalDismissed;
            statsPushed = GameData.statsPushed;
            segmentsChecked = GameData.segmentsChecked;
            newsRead = PFNewsController.lastReadTime;

            tempQuestTrackingList = GameData.tempQuestTrackingList;
            // Serialized by the MissionController instance and hashed from 5.4 onward through
            // MissionController.GenerateHashString.
            missionGoals = MissionController.Instance.Serialize();
            eventBadges = GameData.eventBadges;

            rateDisabled = GameData.rateDisabled;
            lastRatePopUpDayOfTheYear = GameData.ratePopUpDayOfYear;
            lastAppVersionIOSRatePrompted = GameData.lastAppVersionIOSRatePrompted;
            ratePopupStatus = GameData.RateStatus;
            achievementAuth = GameData.UserAchievementAuth;
            achievementPopup = GameData.AchievementPopUpReply;
            CloudPopupReply = GameData.CloudPopupReply;

            // The only value in this block that reaches the hash, as the last part of stringOne.
            onFireCoolDown = PickaxePowerController.CurrentCooldown;
        // Offerwall eligibility is saved but not hashed.
        offerWallEligible = IronSourceObjectScript.isOfferwallEligible;
        FBANtrackingSet = GameData.FBANtrackingSet;

        // Boss summon progress is saved but not hashed.
        bossBlocks = BossControllerNew.blocksForSummon;
        bossTimerRemaining = BossControllerNew.bossSummonTimerRemaining;
        bossSummons = BossControllerNew.BossSummonIndex;
        BossSecretCodes = GameData.BossSecretCodes;

        // Biome timers enter the 5.4 hash block.
        biomeTimers = BiomeController.SerializeBiomeTimers();

        // Only the keys of PickaxesFavorited are kept, copied into a new list.
        FavoritePickaxes = new List<Pickaxe>(PickaxeController.PickaxesFavorited.Keys);

        eventBadges = GameData.eventBadges;

        teamSelectionPopupRunicPromotionClaimed = GameData.teamSelectionPopupRunicPromotionClaimed;
        if (teamSelectionPopupRunicPromotionClaimed.Count > 6)
            teamSelectionPopupRunicPromotionClaimed.RemoveRange(5, teamSelectionPopupRunicPromotionClaimed.Count - 5);

        // Each entry is hashed from 5.3 onward as its AdsWatched followed by its AdCostId.
        adCostItemsWatched = GameData.adCostsSaveData;

        eventExpiringModalDayShown = GameData.eventExpiringModalDayShown;

        // Offers are hashed from 5.5 onward with their IAP and remaining time.
        currentSpecialOffers = GameData.specialOffersTimeActive;

        AttemptToShowVersionPopup = GameData.AttemptToShowVersionPopup;
        VersionPopupsSeen = GameData.VersionPopupsSeen;

        buffStatusEffect = BuffEventController.currentBuffStatusEffect;

        // Must stay last, because EncryptSalt reads the fields assigned above; a field assigned
        // after this line would be saved with a hash that does not cover its value.
        finalHash = EncryptSalt();
    }

    /// <summary>
    /// Recomputes the digest from e's current fields and compares it with e.finalHash as text, so
    /// it returns false if any hashed field, SaveVersion or finalHash was changed after hashing.
    /// When e's SaveVersion matches no switch case, the recomputation also runs ResetNewVariables
    /// on e. A null e throws NullReferenceException.
    /// </summary>
    public static bool checkHash(EncryptPrefs e) {
        string checker = e.EncryptSalt();
        return checker == e.finalHash;
    }

    //DO NOT CHANGE ANY ORDER OF SALT VERSION ADDITION ... WILL BREAK THE ENCRYPTION PROCESS FOR PLAYERS IN PROD
    //ENCRYPTION LOOK UP MUST RESULT OLD HASH - ATTACH TO THE END OF EACH SAVE VERSION
    private string EncryptSalt() {
        // Cleared on every call so repeated calls on one object give the same text instead of
        // growing the buffer.
        beforeHash = "";

        // Each array is copied into a List and comma-joined; the List constructor throws
        // ArgumentNullException on null, and these joins run for every version, so all of these
        // arrays must be non-null. Bools become True or False, e.g. {true,false} gives
        // "True,False".
        string activeBlockInv = string.Join(",", new List<int>(activeBlockInventory).Select(i => i.ToString()).ToArray());
        // This local shadows the field of the same name, so the field is reached as
        // this.lastAbilitiesUsed.
        string lastAbilitiesUsed = string.Join(",", new List<AbilityType>(this.lastAbilitiesUsed).Select(i => i.ToString()).ToArray());
        string _achievementEarned = string.Join(",", new List<bool>(achievementsEarned).Select(i => i.ToString()).ToArray());

        string totalBlockInv = string.Join(",", new List<int>(totalBlockInventory).Select(i => i.ToString()).ToArray());
        string totalBlockInvLong = string.Join(",", new List<long>(totalBlockInventoryLong).Select(i => i.ToString()).ToArray());
        string totalBlocksBrokenArrayString = string.Join(",", new List<int>(totalBlocksBrokenArray).Select(i => i.ToString()).ToArray());
        string biomesTimeUnlockedString = string.Join(",", new List<int>(biomesTimeUnlocked).Select(i => i.ToString()).ToArray());

        // Badge and mission text come from their controllers' hash helpers, which are given this
        // object's own data.
        string badges = SeasonalBadgeController.GenerateHashString(eventBadges);
        string missions = MissionController.GenerateHashString(missionGoals);

        string eventChestOpens = string.Join(",", new List<int>(eventChestsOpened).Select(i => i.ToString()).ToArray());
        string eventMobKilled = string.Join(",", new List<int>(eventMobsDefeated).Select(i => i.ToString()).ToArray());
        string specificChestOpen = string.Join(",", new List<int>(specificChestsOpened).Select(i => i.ToString()).ToArray());

        string _GachievementEarned = string.Join(",", new List<bool>(GachievementsEarned).Select(i => i.ToString()).ToArray());

        string _biomesUnlocked = string.Join(",", new List<bool>(biomesUnlocked).Select(i => i.ToString()).ToArray());

        string _biomesFirstTimeUnlocked = string.Join(",", new List<bool>(biomesFirstTimeUnlocked).Select(i => i.ToString()).ToArray());

        string _biomeItems = string.Join(",", new List<int>(biomeItems).Select(i => i.ToString()).ToArray());
        string _pickaxesUnlocked = string.Join(",", new List<bool>(pickAxesUnlocked).Select(i => i.ToString()).ToArray());
        string _pickaxeLevels = string.Join(",", new List<int>(pickaxeLevels).Select(i => i.ToString()).ToArray());

        string _ppsItemLevels = string.Join(",", new List<int>(ppsEquipmentLevels).Select(i => i.ToString()).ToArray());
        string _ppsCompanionLevels = string.Join(",", new List<int>(ppsCompanionLevels).Select(i => i.ToString()).ToArray());

        string _seasonalItemLevel = string.Join(",", new List<int>(seasonalItemLevels).Select(i => i.ToString()).ToArray());
        string _chestTreasures = string.Join(",", new List<bool>(chestTreasures).Select(i => i.ToString()).ToArray());
        string _seasonalTreasures = string.Join(",", new List<bool>(seasonalTreasures).Select(i => i.ToString()).ToArray());

        string _easterUIEggsCollected = string.Join(",", new List<bool>(easterUIEggsCollected).Select(i => i.ToString()).ToArray());

        //currentSpecialOffers must always be joined with secondsRemaining
        string joinedCurrentSpecialOffers = string.Join(",", new List<SpecialOfferSaveData>(currentSpecialOffers).Select(i => i.SpecialOfferIAP.ToString() + i.TimeRemaining.ToString()).ToArray());

        // Each level's text is written twice, e.g. levels {3,10} give "33,1010".
        string fishRodLevelStringHash = string.Join(",", new List<int>(fishRodLevelArray).Select(i => i.ToString()+i.ToString()).ToArray());

        string unclaimedInventoryHash = string.Join(",", new List<string>(unclaimedInventory).Select(i => i.ToString()).ToArray());

        // Each team record gives its own hash text through SerializeHash.
        string serializedTeamRecords = string.Join(",", new List<TeamTrackSaveData>(teamSelectedRecords).Select(i => i.SerializeHash()).ToArray());

        // These three stay empty text when their arrays are null, since neither constructor
        // assigns those arrays.
        string _ppsUnlockedItems = string.Empty;
        string _upgradeItemsUnlocked = string.Empty;
        string _ppsItemLevelss = string.Empty;

        if (ppsUnlocksLevels != null)
            _ppsUnlockedItems = string.Join(",", new List<int>(ppsUnlocksLevels).Select(i => i.ToString()).ToArray());

        if (upgradeItemsUnlocked != null)
            _upgradeItemsUnlocked = string.Join(",", new List<bool>(upgradeItemsUnlocked).Select(i => i.ToString()).ToArray());

        if (ppsItemLevels != null)
            _ppsItemLevelss = string.Join(",", new List<int>(ppsItemLevels).Select(i => i.ToString()).ToArray());

        // Mixes arithmetic and text: totalPicks - 122 is computed as a number before the empty
        // string turns the rest into concatenation, so totalPicks 1000 and currentPicks 5 begin
        // the text with "8785"; picksPS + 42 is summed first because of its parentheses. Later
        // values append as text, with bools as True/False, enums by name, and doubles and floats
        // in current-culture format.
        string stringOne = totalPicks - 122 + "" + currentPicks + salt + pepper + pepper + salt + truePicks + activePickaxe + _ppsItemLevelss + firstLaunch + (picksPS + 42) + lastSaveTime + totalBlocks + lastAdDayOfTheYear + activeBlockInv + _achievementEarned + lastShareDayOfTheYear + totalBlockInv + _GachievementEarned + _biomesUnlocked + randPPSitem + platformID + _pickaxesUnlocked + _upgradeItemsUnlocked + _ppsUnlockedItems + randBlockPPSitemIndex + randPPSitemCost + totalBlocksBroken + chestsOpened + glassPicksBroken + onFireCount + creepersExploded + currentSMChestCostText + currentSMChestCost + IsChestPending + blockDoublerEnabled + FuelMultiplier + LighterMultiplier + onFireCoolDown;

        // True only for the listed older versions, all of which the switch also handles; for them
        // stringOne goes at the front of the buffer, while 4.0 and newer add it later in the 4.0
        // case.
        bool gametime = SaveVersion == "3.1" || SaveVersion == "3.0" || SaveVersion == "2.23" || SaveVersion == "2.22" || SaveVersion == "2.20" || SaveVersion == "2.19" || SaveVersion == "2.18" || SaveVersion == "2.15" || SaveVersion == "2.14" || SaveVersion == "2.00" || SaveVersion == "1.18" || SaveVersion == "1.17" || SaveVersion == "1.16" || SaveVersion == "1.15" || SaveVersion == "1.14" || SaveVersion == "1.13" || SaveVersion == "1.12" || SaveVersion == "1.11" || SaveVersion == "1.10" || SaveVersion == "1.09" || SaveVersion == "1.08" || SaveVersion == "1.07" || SaveVersion == "1.06";

        if (gametime)
            beforeHash += stringOne;

        // Each case appends the fields that version added, then jumps with goto case to the next
        // older version, ending at the 1.06 group's break, so a save hashes the fields of its
        // version and every older one, newest first. E.g. "7.6" appends mergePickaxeLevel, then
        // scrollsFound, garden pot text, lastEventUniqueId and so on down to SaveVersion,
        // iAPsPurchased and timeTravelCount.
        switch (SaveVersion) {
            case "8.1":
            case "8.0":
                // The long appends as its decimal text.
                beforeHash += unixLastSelectedTeamTime;
                goto case "7.9";
            case "7.9":
                // The saved buff, which the capturing constructor takes from the live game.
                if (buffStatusEffect != null) {
                    beforeHash += buffStatusEffect.GetHashOfContents();
                }

                goto case "7.8";
            case "7.8":
            case "7.7":
                // The inbox reward text and the block count append as two texts, e.g. reward text
                // "R" and count 7 give "R7".
                beforeHash = beforeHash + RewardData.GenerateHashString(localInboxRewards) + mergePickaxeBlockCount;
                goto case "7.6";
            case "7.6":
                beforeHash += mergePickaxeLevel;
                goto case "7.5";
            case "7.5":
                beforeHash += string.Join(",", new List<string>(scrollsFound).Select(i => i.ToString()).ToArray());
                goto case "7.4";
            case "7.4":
                // Uses the live GardenController.instance even when checking a loaded save, so
                // that instance must exist, although the pot states hashed are this object's own.
                beforeHash += GardenController.instance.SerializeStringGardenPotStates(gardenPotStates);
                goto case "7.3";
            case "7.3":
            case "7.2":
                beforeHash += lastEventUniqueId;
                goto case "7.1";
            case "7.1":
            case "7.0":
            case "6.9":
            case "6.8":
                beforeHash += _biomesFirstTimeUnlocked;
                goto case "6.7";
            case "6.7":
                beforeHash = beforeHash + unclaimedInventoryHash + serializedTeamRecords;
                goto case "6.6";
            case "6.6":
                beforeHash += eventMobKilled;
                goto case "6.5";
            case "6.5":
                // Appends the bool as True/False, the block type by enum name, then the float
                // charge in current-culture format.
                beforeHash = beforeHash + hasGasCompressed + currentGasCompressorBlockType + currentGasCompressorCharge;
                // Hands the whole object to PPSItemManager, which decides which PPS item content
                // is hashed.
                beforeHash += PPSItemManager.GetHashedContent(this);
                goto case "6.4";
            case "6.4":
            case "6.3":
                // A null override adds nothing; the season id below is appended either way.
                if (bossOverride != null)
                    beforeHash += bossOverride.SerializeData();
                beforeHash += lastBossSeasonId;
                goto case "6.2";
            case "6.2":
                beforeHash += skillPointsPremiumPurchase;
                goto case "6.1";
            case "6.1":
            case "6.0":
                beforeHash += string.Join(",", new List<string>(SpecialAMPCodesEntered).Select(i => i.ToString()).ToArray());
                goto case "5.9";
            case "5.9":
                beforeHash += fishRodLevelStringHash;
                goto case "5.8";
            case "5.8":
                beforeHash += bossRushBestTimeLeaderboardId;
                goto case "5.7";
            case "5.7":
                beforeHash += wasteLandTracker;
                beforeHash += skyTracker;
                beforeHash += herobrineTracker;
                goto case "5.6";
            case "5.6":
                // Only a non-null event override contributes its Serialize() text.
                if (eventOverride != null)
                    beforeHash += eventOverride.Serialize();
                goto case "5.5";
            case "5.5":
                beforeHash += joinedCurrentSpecialOffers;
                beforeHash += totalBlockInvLong;
                beforeHash += lastAbilitiesUsed;
                goto case "5.4";
            case "5.4":
                // beforeHash + a + b appends each value's text separately, unlike the += lines
                // that sum ints first.
                beforeHash = beforeHash + luckyPortalCurrentHealthRemaining + eventChestOpens + specificChestOpen;
                beforeHash += isLuckyPortalPending;
                beforeHash += totalBlocksBrokenArrayString;
                beforeHash += biomesTimeUnlockedString;
                beforeHash += missions;
                beforeHash += badges;
                // Each timer becomes its biome name followed by its seconds, so a 300-second timer
                // appends its name and then "300".
                beforeHash += string.Join(",", new List<BiomeTimer>(biomeTimers).Select(i => i.biome.ToString() + i.timeRemainingSeconds.ToString()).ToArray());
                goto case "5.3";
            case "5.3":
                beforeHash += string.Join(",", new List<string>(offersPurchased).Select(i => i.ToString()).ToArray());
                beforeHash += string.Join(",", new List<string>(eventPopupsSeen).Select(i => i.ToString()).ToArray());
                beforeHash += string.Join(",", new List<string>(teamSelectionPopupRunicPromotionClaimed).Select(i => i.ToString()).ToArray());
                // Ads watched and id join without a separator inside an item, e.g. 2 and 15 give
                // "215".
                beforeHash += string.Join(",", new List<AdCostSaveData>(adCostItemsWatched).Select(i => i.AdsWatched.ToString() + i.AdCostId.ToString()).ToArray());
                // teamSaveData must be set here, because Serialize() is called on it without a
                // null check.
                beforeHash += teamSaveData.Serialize();
                goto case "5.2";
            case "5.2":
                beforeHash += string.Join(",", new List<string>(newsMessagesPopupsSeen).Select(i => i.ToString()).ToArray());
                beforeHash += brSpecialOffer2019Claimed;
                goto case "5.1";
            case "5.1":
            case "5.0":
                beforeHash = beforeHash + winterOfferSmClaimed + winterOfferLgClaimed;
                goto case "4.9";
            case "4.9":
                beforeHash = beforeHash + harvestOfferSmClaimed + harvestOfferLgClaimed;
                goto case "4.8";
            case "4.8":
                beforeHash += spookySpecialOfferClaimed;
                beforeHash += lastSpookyCandyInChest;
                goto case "4.7";
            case "4.7":
                // lastPurchaseDateUnix is -1 after ResetNewVariables, which appends as "-1".
                beforeHash = beforeHash + mlpSpecialOfferClaimed + lastPurchaseDateUnix;
                beforeHash += string.Join(",", new List<string>(pickaxeFeaturesPurchased).Select(i => i.ToString()).ToArray());
                beforeHash += string.Join(",", new List<string>(segments).Select(i => i.ToString()).ToArray());
                goto case "4.6";
            case "4.6":
            case "4.5":
                // Season end time, kills, boss name and active flag append as separate texts, the
                // name as given.
                beforeHash = beforeHash + lastBossSeasonEndTime + BossSeasonKills + lastSeasonalBossName + lastSeasonalBossActive;
                beforeHash = beforeHash + brSpecialOfferClaimed + friendPickaxeInviteProgress;
                goto case "4.4";
            case "4.4":
                beforeHash = beforeHash + enderChestsFromEnderChestPickaxe + enderPearlsFromEnderChestPickaxe;
                goto case "4.3";
            case "4.3":
                beforeHash = beforeHash + runicMachineLastDay + runicMachineWatchCount;
                goto case "4.2";
            case "4.2":
                beforeHash += string.Join(",", new List<string>(PencilGesturesUnlocked).Select(i => i.ToString()).ToArray());
                beforeHash += string.Join(",", new List<string>(DarkPencilGesturesUnlocked).Select(i => i.ToString()).ToArray());
                beforeHash = beforeHash + HasCollectedEnderFromDark + HasCollectedRunicFromDark + HasEnteredPencilSecretCode;
                goto case "4.1";
            case "4.1":
                beforeHash += boostSecondsRemaining;
                beforeHash += specialOfferClaimed;
                goto case "4.0";
            case "4.0":
                // Versions 4.0 and newer place stringOne here, after every newer case's fields,
                // rather than at the front.
                beforeHash += stringOne;
                beforeHash = beforeHash + SolarPickaxeCharges + LunarPickaxeCharges;
                beforeHash += StatusEffectController.GetHashString(StatusEffects);
                beforeHash += UICTAController.GetHashString(CTAList);
                beforeHash += bossQueueList;
                beforeHash += MythicalBlockController.GenerateRealStringFromSerializing(mythicalItems);
                beforeHash += tutorialRunicClaimed;
                // This call receives nothing from this object, so its text depends only on
                // MythicalBlockController, not on the save being checked.
                beforeHash += MythicalBlockController.GenerateStringFromSerializing();
                beforeHash += pickSinkBlocksLeft;
                // The fixed format drops milliseconds, but in a custom DateTime format "/" and ":"
                // are culture separators, so this text can vary between cultures.
                beforeHash += pickSinkLastBlockEmpty.ToString("MM/dd/yyyy HH:mm:ss");
                beforeHash += pickSinkFreeRefills;
                beforeHash += GOCPending;
                beforeHash += pickSyncPicks;
                beforeHash += discoveryLastProcTime.ToString("MM/dd/yyyy HH:mm:ss") + discoveryBlockProgress;
                beforeHash += RunicBuildUpForPickaxeExplosion;
                beforeHash = beforeHash + previousSubscriber + lastSessionSubscribed;
                // snomonUnlocked and lastGemRewardArray are joined without null checks here.
                beforeHash += string.Join(",", new List<bool>(snomonUnlocked).Select(i => i.ToString()).ToArray());
                beforeHash += string.Join(",", new List<int>(lastGemRewardArray).Select(i => i.ToString()).ToArray());
                beforeHash += snowmonVisitTimer;
                beforeHash += subStartDate.ToString("MM/dd/yyyy HH:mm:ss");
                beforeHash += subEndDate.ToString("MM/dd/yyyy HH:mm:ss");
                beforeHash += subLastDrawDate.ToString("MM/dd/yyyy HH:mm:ss");
                beforeHash += furnaceBoostLevel;
                beforeHash += chestFcycle;
                // The three record lists are passed by reference to RecordsController.
                beforeHash += RecordsController.GenerateSerializedString(ref RecordIntList, ref RecordDoubleList, ref RecordStringList);
                goto case "3.9";
            case "3.9":
            case "3.8":
            case "3.7":
            case "3.6":
            case "3.5":
            case "3.4":
                // Select on a null list throws ArgumentNullException, so saves at 3.4 or above
                // need SonosTracksListenedTo set.
                beforeHash += string.Join(",", SonosTracksListenedTo.Select(i => i.ToString()).ToArray());
                goto case "3.1";
            case "3.1":
                beforeHash += AnvilStackCount;
                goto case "3.0";
            case "3.0":
                string _skillLevels = string.Join(",", new List<int>(skillLevels).Select(i => i.ToString()).ToArray());
                string _skillTreePrestigeLevels = string.Join(",", new List<int>(skillTreePrestigeLevels).Select(i => i.ToString()).ToArray());
                // Equipped abilities join by enum name, so an empty slot contributes "None".
                string _abilitiesEquipped = string.Join(",", new List<AbilityType>(AbilitiesEquipped).Select(i => i.ToString()).ToArray());
                string _abilityCooldowns = string.Join(",", new List<int>(AbilityCooldowns).Select(i => i.ToString()).ToArray());
                string _legacyRelicLevels = string.Join(",", new List<int>(legacyRelicLevels).Select(i => i.ToString()).ToArray());
                string _rareKeyLevels = string.Join(",", new List<bool>(rareKeyLevels).Select(i => i.ToString()).ToArray());
                string _chestMemory = string.Join(",", new List<int>(chestMemory).Select(i => i.ToString()).ToArray());
                string _chestTimers = string.Join(",", new List<int>(chestTimers).Select(i => i.ToString()).ToArray());
                string _chestSizes = string.Join(",", new List<int>(chestSizes).Select(i => i.ToString()).ToArray());
                string _freeChestTimers = string.Join(",", new List<int>(freeChestTimers).Select(i => i.ToString()).ToArray());
                string _artifactSeeds = string.Join(",", new List<int>(artifactSeeds).Select(i => i.ToString()).ToArray());
                string _artifactPower = string.Join(",", new List<int>(artifactPower).Select(i => i.ToString()).ToArray());
                string _artifactState = string.Join(",", new List<int>(artifactState).Select(i => i.ToString()).ToArray());
                string _artifactCreateId = string.Join(",", new List<int>(artifactCreateId).Select(i => i.ToString()).ToArray());
                // enderPearls + artDust is summed before appending because of the parentheses,
                // e.g. 40 and 60 append "100".
                beforeHash = beforeHash + _legacyRelicLevels + (enderPearls + artDust) + enderPearlHash + artDustHash + isBetaSave;
                beforeHash = beforeHash + _skillLevels + skillPointsEarned + skillPointsPending;
                beforeHash = beforeHash + LastAbilityUsed + _abilitiesEquipped + _abilityCooldowns + _rareKeyLevels;
                beforeHash += AbilityController.GenerateSerializedString(AbilityContainers, AbilityAdditionalSlots, BucketState, ArtifactAdditionalSlots);
                beforeHash = beforeHash + furnaceBlock + furnaceQueueCount + furnaceRemainingSecondsOnOp + furnaceWasActive;
                // Here += evaluates the right side first, so the four ints are summed, e.g. 3, 1,
                // 2 and 4 append "10"; the beforeHash + a + b lines append each value separately,
                // so rewriting one form as the other changes the hash.
                beforeHash += chestShuffleSeed + chestDiscoverIndex + chestDiscoverProgress + artifactSlots;
                beforeHash = beforeHash + _chestMemory + _chestTimers + _chestSizes + _freeChestTimers + _artifactSeeds + _artifactPower + _artifactState + _artifactCreateId;
                beforeHash = beforeHash + _skillTreePrestigeLevels + furnaceBoostTime + furnaceQueueTotal;
                goto case "2.23";
            case "2.23":
                beforeHash = beforeHash + _easterUIEggsCollected + bunnyDefeats;
                goto case "2.22";
            case "2.22":
            case "2.20":
            case "2.19":
                beforeHash += ocelotsPetted;
                goto case "2.18";
            case "2.18":
                beforeHash = beforeHash + customID + totalRunicEarnedFromOfferwall;
                // The three daily reward ints are summed before appending, e.g. streak 3, day 150
                // and max 7 append "160".
                beforeHash += daysRewardedStreak + lastDailyDayRewarded + maxRewardStreak;
                goto case "2.15";
            case "2.15":
                beforeHash = beforeHash + chestMemPickaxeLg + HopperLevel;
                goto case "2.14";
            case "2.14":
                beforeHash = beforeHash + totalRunicFound + runicFoundInThreshold + validIAPsPurchased;
                // A DateTime appended this way uses its default current-culture text, unlike the
                // fixed-format dates in the 4.0 block.
                beforeHash += runicThreshold;
                beforeHash = beforeHash + chestMemPickaxe + chestMemUpgrade + totalAdViews;
                // The three usage counters are summed inside the parentheses, then touchPicks and
                // critStrikes append separately.
                beforeHash = beforeHash + (potionUsageCounter + spellUsageCounter + tntUsageCounter) + touchPicks + critStrikes;
                goto case "2.00";
            case "2.00":
                beforeHash = beforeHash + runicSaleOffered + runicSaleEnabled;
                beforeHash = beforeHash + critHitPotionCounter + drillUsageCounter;
                // The four kill counts are summed into one number before appending.
                beforeHash += tumbleweedKilled + starfishKilled + guardianKilled + asteroidKilled;
                beforeHash = beforeHash + pendingPicks + _pickaxeLevels;
                beforeHash = beforeHash + _ppsItemLevels + _ppsCompanionLevels + _seasonalItemLevel + _chestTreasures + _seasonalTreasures;
                beforeHash = beforeHash + prestigeLevel + BlockDoublerLevel;
                beforeHash = beforeHash + tntLevel + potionLevel + enchantLevel + drillLevel;
                // The four cooldowns are summed first, e.g. 5, 0, 10 and 3 append "18".
                beforeHash += tntCoolDown + potionCoolDown + enchantCoolDown + drillCoolDown;
                beforeHash = beforeHash + _biomeItems + totalRunicEarned;
                beforeHash = beforeHash + runicDust + runicHash + AppVersion;
                goto case "1.18";
            case "1.18":
            case "1.17":
            case "1.16":
            case "1.15":
                beforeHash = beforeHash + validatedIAPpurchased + processingPendingIAPS;
                goto case "1.14";
            case "1.14":
            case "1.13":
                // A null user_guid appends nothing here.
                beforeHash = beforeHash + user_guid + updateRequired + specialEventList;
                goto case "1.12";
            case "1.12":
            case "1.11":
            case "1.10":
            case "1.09":
                beforeHash += magicCrumbs;
                goto case "1.08";
            case "1.08":
            case "1.07":
            case "1.06":
                // SaveVersion itself is appended, so identical data under two versions hashes
                // differently.
                beforeHash = beforeHash + SaveVersion + iAPsPurchased + timeTravelCount;
                break;
            // A SaveVersion no case lists, null included, lands here: ResetNewVariables overwrites
            // much of the object and no field text is appended.
            default:
                ResetNewVariables();
                break;
        }

        // The built text goes to SecurityController.SHAEncrypt, whose result becomes finalHash or
        // is compared with it.
        return SecurityController.SHAEncrypt(beforeHash);
    }

    //Playfab Save!
    public static string PrepareSaveDataForPF() {
        // Builds a live snapshot and serializes its public fields to JSON; any exception,
        // including one thrown while the constructor reads a controller, is logged as an analytics
        // error event with its message, and null is returned, so callers must handle null.
        try {
            return JsonConvert.SerializeObject(new EncryptPrefs(true));
        }
        catch (Exception ex) {
            Analytics.LogEvent(AnalyticsEvent.Error,
                new Dictionary<string, object> { { "content", "SaveToPlayFab" }, { "type", "Exception" }, { "error", ex.Message } });
            return null;
        }
    }

    //Playfab Load!
    public static EncryptPrefs CreateFromJson(string jsonSave) {
        // Json.NET builds the object through the parameterless constructor, so keys absent from
        // the JSON keep ResetNewVariables values; the hash is not checked here. Malformed input is
        // logged and gives null.
        try {
            return JsonConvert.DeserializeObject<EncryptPrefs>(jsonSave);
        }
        catch (Exception ex) {
            Analytics.LogEvent(AnalyticsEvent.Error,
                new Dictionary<string, object> { { "content", "Json Deserialize-EncryptPrefs" }, { "type", "Exception" }, { "error", ex.Message } });
            return null;
        }
    }

    public static byte[] GetSaveFileInBytes() {
        // This builds an XML snapshot of the live state. It logs any exception and returns null.
        try {
            EncryptPrefs prefs = new EncryptPrefs(true);
            // XmlSerializer writes public fields under the Prefs root, using the XmlElement names
            // where given; private salt, pepper and beforeHash are left out.
            XmlSerializer formatter = new XmlSerializer(typeof(EncryptPrefs));

            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, prefs);
                return stream.ToArray();
            }
        }
        catch(Exception e) {
            Debug.LogException(e);
            return null;
        }
    }

    /// <summary>
    /// Parses XML bytes into a new object through the parameterless constructor; any exception,
    /// including from null or non-XML bytes, is caught without logging and gives null. The hash is
    /// not checked here.
    /// </summary>
    public static EncryptPrefs CreateFromBytes(byte[] bytes) {
        try {
            XmlSerializer formatter = new XmlSerializer(typeof(EncryptPrefs));

            using (MemoryStream stream = new MemoryStream(bytes))
            {
                return formatter.Deserialize(stream) as EncryptPrefs;
            }
        }
        catch(Exception) {
            return null;
        }
    }

    /// <summary>
    /// Measures time since GameData.firstLaunchDate against the current UTC clock, not time
    /// actually spent playing; a first-launch date in the future gives a negative span.
    /// </summary>
    public static TimeSpan GetTotalPlayTime() {
        return DateTime.UtcNow - GameData.firstLaunchDate;
    }

    /*
      CODE TO HANDLE VERSION UP OR DOWN MEMORY TRANSFER
     */
    /// <summary>
    /// When Adding a new version copy the next line in logic.
    /// </summary>
    /// <param name="SaveVersion"></param>
    /// <returns>true is older than d v2</returns>
    public static bool IsOlderThanV2(string SaveVersion) {
        // Matches exact strings only, so "1.6", "1.06 " or null give false.
        return SaveVersion == "1.06" || SaveVersion == "1.07" || SaveVersion == "1.08" || SaveVersion == "1.09" || SaveVersion == "1.10" ||
               SaveVersion == "1.11" || SaveVersion == "1.12" || SaveVersion == "1.13" || SaveVersion == "1.14" || SaveVersion == "1.15" ||
               SaveVersion == "1.16" || SaveVersion == "1.17" || SaveVersion == "1.18";
    }

    /// <summary>
    /// Each IsOlderThanVxx extends the previous one with the versions between the two, e.g.
    /// IsOlderThanV3("2.23") is true through its own clause and IsOlderThanV3("3.0") is false.
    /// </summary>
    public static bool IsOlderThanV3(string SaveVersion) {
        return IsOlderThanV2(SaveVersion) || SaveVersion == "2.00" || SaveVersion == "2.14" || SaveVersion == "2.15" || SaveVersion == "2.18" ||
               SaveVersion == "2.19" || SaveVersion == "2.20" || SaveVersion == "2.22" || SaveVersion == "2.23";
    }

    public static bool IsOlderThanV34(string SaveVersion) {
        // Adds 3.0 through 3.3, so IsOlderThanV34("3.3") is true and IsOlderThanV34("3.4") is
        // false.
        return IsOlderThanV3(SaveVersion) || SaveVersion == "3.0" || SaveVersion == "3.1" || SaveVersion == "3.2" || SaveVersion == "3.3";
    }

    public static bool IsOlderThanV35(string SaveVersion) {
        return IsOlderThanV34(SaveVersion) || SaveVersion == "3.4";
    }

    public static bool IsOlderThanV39(string SaveVersion) {
        return IsOlderThanV35(SaveVersion) || SaveVersion == "3.5" || SaveVersion == "3.6" || SaveVersion == "3.7" || SaveVersion == "3.8";
    }

    public static bool IsOlderThanV45(string SaveVersion) {
        return IsOlderThanV39(SaveVersion) || SaveVersion == "3.9" || SaveVersion == "4.0" || SaveVersion == "4.1" || SaveVersion == "4.2" || SaveVersion == "4.3" ||
               SaveVersion == "4.4";
    }

    public static bool IsOlderThanV46(string SaveVersion) {
        return IsOlderThanV45(SaveVersion) || SaveVersion == "4.5";
    }

    public static bool IsOlderThanV51(string SaveVersion) {
        return IsOlderThanV46(SaveVersion) || SaveVersion == "4.6" || SaveVersion == "4.7" || SaveVersion == "4.8" || SaveVersion == "4.9" || SaveVersion == "5.0";
    }

    public static bool IsOlderThanV52(string SaveVersion) {
        return IsOlderThanV51(SaveVersion) || SaveVersion == "5.1";
    }

    public static bool IsOlderThanV53(string SaveVersion) {
        return IsOlderThanV52(SaveVersion) || SaveVersion == "5.2";
    }

    /// <summary>
    /// 5.3 and 5.4 are listed here directly; 5.5 is the first version for which this returns false.
    /// </summary>
    public static bool IsOlderThanV55(string SaveVersion) {
        return IsOlderThanV53(SaveVersion) || SaveVersion == "5.4" || SaveVersion == "5.3";
    }

    public static bool IsOlderThanV60(string SaveVersion) {
        // Adds 5.5 through 5.9, so "6.0" is the first version for which this returns false.
        return IsOlderThanV55(SaveVersion) || SaveVersion == "5.9" || SaveVersion == "5.8" || SaveVersion == "5.7" || SaveVersion == "5.6" || SaveVersion == "5.5";
    }

    public static bool IsOlderThanV61(string SaveVersion) {
        return (IsOlderThanV60(SaveVersion) || SaveVersion == "6.0");
    }

    public static bool IsOlderThanV64(string SaveVersion) {
        return IsOlderThanV61(SaveVersion) || SaveVersion == "6.1" || SaveVersion == "6.2" || SaveVersion == "6.3";
    }

    public static bool IsOlderThanV65(string SaveVersion) {
        return IsOlderThanV64(SaveVersion) || SaveVersion == "6.4";
    }

    public static bool IsOlderThanV67(string SaveVersion) {
        return IsOlderThanV65(SaveVersion) || SaveVersion == "6.5" || SaveVersion == "6.6";
    }

    public static bool IsOlderThanV68(string SaveVersion) {
        return IsOlderThanV67(SaveVersion) || SaveVersion == "6.7";
    }

    public static bool IsOlderThanV69(string SaveVersion) {
        return IsOlderThanV68(SaveVersion) || SaveVersion == "6.8";
    }

    public static bool IsOlderThanV70(string SaveVersion) {
        return IsOlderThanV69(SaveVersion) || SaveVersion == "6.9";
    }

    public static bool IsOlderThanV71(string SaveVersion) {
        return IsOlderThanV70(SaveVersion) || SaveVersion == "7.0";
    }

    public static bool IsOlderThanV73(string SaveVersion) {
        return IsOlderThanV71(SaveVersion) || SaveVersion == "7.1" || SaveVersion == "7.2";
    }

    public static bool IsOlderThanV75(string SaveVersion) {
        return IsOlderThanV73(SaveVersion) || SaveVersion == "7.3" || SaveVersion == "7.4";
    }

    public static bool IsOlderThanV76(string SaveVersion) {
        return IsOlderThanV75(SaveVersion) || SaveVersion == "7.5";
    }

    public static bool IsOlderThanV77(string SaveVersion) {
        return  IsOlderThanV76(SaveVersion) || SaveVersion == "7.6";
    }

    public static bool IsOlderThanV78(string SaveVersion) {
        return IsOlderThanV77(SaveVersion) || SaveVersion == "7.7";
    }

    public static bool IsOlderThanV80(string SaveVersion) {
        // Adds 7.8 and 7.9 together, so IsOlderThanV80("7.9") is true and IsOlderThanV80("8.0") is
        // false.
        return IsOlderThanV78(SaveVersion) || SaveVersion == "7.8" || SaveVersion == "7.9";
    }

    public static bool IsOlderThanV81(string SaveVersion) {
        // True for every listed version up to "8.0"; "8.1", which the capturing constructor
        // writes, returns false.
        return IsOlderThanV80(SaveVersion) || SaveVersion == "8.0";
    }
}
