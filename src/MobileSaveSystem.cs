/*
 * Writes the game's captured state to a file on the device, and at start reads that file back into
 * GameData and the many controllers. Load sets GameData.loadSucceeded and Save checks it, so a
 * session that refused its file leaves that file on disk until ResetGame or a later good load
 * marks the running game as the player's. Save writes to a .tmp file first and then moves it into
 * place, so the previous save stays whole until the new bytes are on disk. Apply restores values
 * group by group and fits saved arrays to the lengths the current build uses, so saves with fewer
 * or more slots still load. It ends by switching the pickaxe and biome and recomputing PPS.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The save on the device: a file in persistentDataPath holding EncryptPrefs in the game's own
/// XML (EncryptPrefs.GetSaveFileInBytes). Load refuses a file that does not parse or whose hash
/// fails (EncryptPrefs.checkHash: the file was changed by hand) and the game then goes on as a
/// new game without overwriting that file; otherwise every saved value goes back into GameData
/// and the controllers. No file: a new game.
/// </summary>
public static class MobileSaveSystem
{
    /// <summary>
    /// The save's file name inside a folder. Load looks for it only in
    /// Application.persistentDataPath, while Save takes the folder from its caller, so the two meet
    /// only when Save is given that same folder.
    /// </summary>
    public const string SaveFileName = "EncryptPrefs.xml";

    /// <summary>The save file in the given folder.</summary>
    public static string SaveFilePath(string path)
    {
        // Path.Combine adds the separator when the folder lacks one; for example, a folder "saves"
        // gives "saves/EncryptPrefs.xml" where '/' is the separator.
        return Path.Combine(path, SaveFileName);
    }

    /// <summary>
    /// Captures the game (new EncryptPrefs(true) through GetSaveFileInBytes) and writes it to the
    /// save file in path. Nothing is written while no save has been loaded in this session (a
    /// refused save stays as it is). When closing, the cloud copy is also sent.
    /// </summary>
    public static void Save(string path, bool isClosing)
    {
        // Load sets this to false only after it refused an unreadable file or one with a bad hash.
        // Saving then would replace that file with the new-game state, so nothing is written until
        // ResetGame or a successful Load sets it to true.
        if (!GameData.loadSucceeded)
        {
            Debug.LogWarning("Save skipped: no save has been loaded in this session.");
            return;
        }

        // The time is stamped before the capture so the captured bytes carry it. It is stamped
        // even when the capture below fails.
        GameData.lastSaveTime = DateTime.UtcNow;
        // The mythical item definitions are built first if they are missing and an instance exists
        // to build them. Apply does the same before it reads the saved mythical items.
        if (MythicalBlockController.MythicalItemDefinitions == null && MythicalBlockController.Instance != null)
            MythicalBlockController.Instance.UpdateMythicalItemDefinitions();

        // GetSaveFileInBytes builds the whole snapshot in memory. A null result means the capture
        // failed, and in that case no file is touched.
        byte[] bytes = EncryptPrefs.GetSaveFileInBytes();
        if (bytes == null)
        {
            Debug.LogError("Save failed: the game's state could not be captured.");
            Analytics.LogEvent(AnalyticsEvent.Error, new Dictionary<string, object>
            {
                { "content", "Save" },
                { "type", "Capture" }
            });
            // Returning here leaves the last save file exactly as it was.
            return;
        }

        // CreateDirectory does nothing when the folder already exists, and it creates the folder
        // on the first save of a fresh install.
        Directory.CreateDirectory(path);
        string file = SaveFilePath(path);
        string temp = file + ".tmp";
        // The bytes go to a .tmp file beside the save first. If that write throws partway, the
        // real save file is still the last complete one.
        File.WriteAllBytes(temp, bytes);
        // File.Move throws when the target already exists, so the old file is deleted first.
        // Between the delete and the move, only the .tmp copy exists on disk.
        if (File.Exists(file))
            File.Delete(file);
        File.Move(temp, file);

        // The cloud copy is sent at once only for a save made while closing; other saves make no
        // cloud call here.
        if (isClosing)
            PFCloudSave.AttemptSaveWithoutDelay();
    }

    /// <summary>
    /// Reads the save file in persistentDataPath and puts it back into the game; a new game when
    /// there is none; refused (the game stays new, GameData.loadSucceeded false) when it is
    /// unreadable or its hash fails.
    /// </summary>
    public static void Load()
    {
        // This is set before any early return, so the new-game path and the refused path both
        // leave the cloud save with a data source.
        PFCloudSave.SaveDataSource = EncryptPrefs.PrepareSaveDataForPF;
        // The device's save is the one used: no cloud load is waited for.
        PFCloudSave.PFLoadSkipped = true;
        string file = SaveFilePath(Application.persistentDataPath);
        if (!File.Exists(file))
        {
            // A missing file means a first launch: the start dates are set to now and the load
            // counts as succeeded, so the first Save creates the file.
            NewGame();
            GameData.loadSucceeded = true;
            return;
        }

        // A null result from CreateFromBytes means the file did not parse. A file that parses but
        // fails checkHash is refused the same way.
        EncryptPrefs prefs = EncryptPrefs.CreateFromBytes(File.ReadAllBytes(file));
        if (prefs == null || !EncryptPrefs.checkHash(prefs))
        {
            // The log message and the analytics type tell the two refusals apart, for example
            // "Unreadable" for a file that did not parse and "HashMismatch" for a bad hash.
            Debug.LogError("Save refused: " + (prefs == null ? "the file could not be read." : "its hash does not match."));
            Analytics.LogEvent(AnalyticsEvent.Error, new Dictionary<string, object>
            {
                { "content", "Load" },
                { "type", prefs == null ? "Unreadable" : "HashMismatch" }
            });
            // None of the refused file is applied, not even part of it. The game runs as new, and
            // loadSucceeded set to false makes Save skip writing, so the file on disk survives.
            NewGame();
            GameData.loadSucceeded = false;
            return;
        }

        // Apply does not set this buff value. A caller that runs the public Apply itself therefore
        // gets no buff status effect restored.
        BuffEventController.currentBuffStatusEffect = prefs.buffStatusEffect;
        Apply(prefs);
        // This is set only after Apply has returned. If Apply throws, this line is not reached and
        // loadSucceeded keeps the value it had before.
        GameData.loadSucceeded = true;
    }

    /// <summary>
    /// What a game reset does to the systems beyond GameData (GameData.resetData runs before). The
    /// fresh game is then the player's state, so it may be saved even over a refused save.
    /// </summary>
    public static void ResetGame()
    {
        NewGame();
        // This is set to true even after a refused load, so the next Save overwrites the refused
        // file with the reset game.
        GameData.loadSucceeded = true;
        PickaxeController.SwitchPickaxe(Pickaxe.Wood);
        // Each currency is set to zero with a hash made from its type name followed by the count,
        // for example "RunicDust" + 0 gives "RunicDust0". The hash matches the count, so the zero
        // is not refused the way a mismatched saved count is.
        RunicDust.RestoreCount(0, SecurityController.SHAEncrypt(typeof(RunicDust).Name + 0));
        EnderPearls.RestoreCount(0, SecurityController.SHAEncrypt(typeof(EnderPearls).Name + 0));
        ArtifactDust.RestoreCount(0, SecurityController.SHAEncrypt(typeof(ArtifactDust).Name + 0));
        PrestigeController.Level = 0;
        RecordsController.LoadSerializedLists(null, null, null);
        StatusEffectController.ResetAll();
        AbilityController.ResetAll();
        InventoryController.UnclaimedItems.Clear();
        // A new zeroed array of the same length clears every chest count and keeps the number of
        // chest entries.
        ChestMemory.instance.counts = new int[ChestMemory.instance.counts.Length];
        // This is the same restore call Apply makes, given no timers, no sizes, no free timers,
        // and a zero seed and index.
        ChestController.instance.RestoreSerializedData(null, null, null, 0, 0);
        ArtifactController.instance.ResetAll();
        ChestDiscoverController.instance.wallBrokenProgress = 0;
        // The chained assignment sets the summon blocks, the summon timer and the summon index to
        // 0 together.
        BossControllerNew.blocksForSummon = BossControllerNew.bossSummonTimerRemaining = BossControllerNew.BossSummonIndex = 0;
        PickSyncController.Reset();
        PickaxePowerController.ResetAll();
        // Without a BlockLevelManager instance the biome is left as it was.
        if (BlockLevelManager.Instance != null)
            BiomeController.SetBiome(Biomes.Plain);
        // The mythical reset runs only once the definitions exist.
        if (MythicalBlockController.MythicalItemDefinitions != null)
            MythicalBlockController.Reset();
        // The gear store rows and PPS are refreshed last, so they read the values after every
        // reset above.
        GearStore.UpdateRows();
        GameData.updatePPS();
    }

    /// <summary>A new game's start dates.</summary>
    static void NewGame()
    {
        // Both dates are now, in UTC. Apply overwrites them from the save when a file is loaded.
        GameData.firstLaunchDate = DateTime.UtcNow;
        GameData.lastSaveTime = DateTime.UtcNow;
        // No team chosen yet: the default team data (the save hash reads it).
        TeamManager.TeamSelectedSaveData = new TeamSaveData();
    }

    /// <summary>
    /// Puts every saved value back. Older saves go through the IsOlderThanV* migrations: what a
    /// version did not save yet keeps its new-game value.
    /// </summary>
    public static void Apply(EncryptPrefs prefs)
    {
        // The save's version string drives the IsOlderThanV55, IsOlderThanV68 and IsOlderThanV3
        // migrations below.
        string version = prefs.SaveVersion;

        // Player and account
        GameData.userID = prefs.user_guid ?? "";
        // An empty or missing customID keeps the current one instead of clearing it.
        if (!string.IsNullOrEmpty(prefs.customID))
            GameData.CustomID = prefs.customID;
        GameData.accountSyncedFB = prefs.accountSyncedFB;
        GameData.accountLinkedEmail = prefs.accountSyncedEmail;
        GameData.InstallSource = prefs.InstallSource ?? "";
        GameData.InstallAd = prefs.InstallAd ?? "";
        GameData.firstAppVersion = prefs.firstAppVersion ?? "";
        // Both dates are read as file-time text. Missing or non-numeric text falls back to the
        // current UTC time.
        GameData.firstLaunchDate = FromFileTime(prefs.firstLaunch, DateTime.UtcNow);
        GameData.lastSaveTime = FromFileTime(prefs.lastSaveTime, DateTime.UtcNow);

        // Picks, blocks, unlocks and levels
        GameData.currentPicks = prefs.currentPicks;
        // Arrays are fitted to the current build's length. A saved [5,2] into a length of 4 gives
        // [5,2,0,0], and saved entries past the length are dropped.
        GameData.activeBlockInventory = Obscure(prefs.activeBlockInventory, GameData.activeBlockInventory.Length);
        GameData.totalBlockInventory = Fit(prefs.totalBlockInventoryLong, GameData.totalBlockInventory.Length);
        // Saves before 5.5 kept the lifetime blocks as ints.
        if (EncryptPrefs.IsOlderThanV55(version) && prefs.totalBlockInventory != null)
        {
            // For saves before 5.5, the old int array overwrites the long array entry by entry, up
            // to the shorter of the two lengths. Positions past the int array keep what Fit gave
            // them.
            for (int i = 0; i < prefs.totalBlockInventory.Length && i < GameData.totalBlockInventory.Length; i++)
                GameData.totalBlockInventory[i] = prefs.totalBlockInventory[i];
        }
        GameData.totalBlocksBroken = Fit(prefs.totalBlocksBrokenArray, GameData.totalBlocksBroken.Length);
        GameData.biomesTimeUnlocked = Fit(prefs.biomesTimeUnlocked, GameData.biomesTimeUnlocked.Length);
        GameData.eventChestsOpened = Fit(prefs.eventChestsOpened, GameData.eventChestsOpened.Length);
        GameData.eventMobsDefeated = Fit(prefs.eventMobsDefeated, GameData.eventMobsDefeated.Length);
        GameData.chestsOpened = Fit(prefs.specificChestsOpened, GameData.chestsOpened.Length);
        // For saves from 6.8 on, both the unlocked flags and the first-unlock flags come from
        // their own saved arrays. The older branch instead copies the unlocked flags into both.
        GameData.biomesUnlocked = Obscure(prefs.biomesUnlocked, GameData.biomesUnlocked.Length);
        // Saves before 6.8 did not record the first unlock of a biome: every unlocked biome counts as seen.
        GameData.biomesUnlockedFirstTime = EncryptPrefs.IsOlderThanV68(version)
            ? Obscure(prefs.biomesUnlocked, GameData.biomesUnlockedFirstTime.Length)
            : Obscure(prefs.biomesFirstTimeUnlocked, GameData.biomesUnlockedFirstTime.Length);
        GameData.pickaxesUnlocked = Obscure(prefs.pickAxesUnlocked, GameData.pickaxesUnlocked.Length);
        GameData.pickaxeLevels = Obscure(prefs.pickaxeLevels, GameData.pickaxeLevels.Length);
        GameData.biomeItems = Obscure(prefs.biomeItems, GameData.biomeItems.Length);
        GameData.rareKeyLevels = Obscure(prefs.rareKeyLevels, GameData.rareKeyLevels.Length);
        GameData.bossItemLevels = Obscure(prefs.bossPPSItemLevels, GameData.bossItemLevels.Length);
        GameData.legacyRelicLevels = Obscure(prefs.legacyRelicLevels, GameData.legacyRelicLevels.Length);
        GameData.ppsCompanionLevels = Obscure(prefs.ppsCompanionLevels, GameData.ppsCompanionLevels.Length);
        GameData.seasonalItemLevels = Obscure(prefs.seasonalItemLevels, GameData.seasonalItemLevels.Length);
        GameData.chestTreasures = Obscure(prefs.chestTreasures, GameData.chestTreasures.Length);
        GameData.seasonalTreasures = Obscure(prefs.seasonalTreasures, GameData.seasonalTreasures.Length);
        // A fresh dictionary is built on each apply, so levels from an earlier apply do not
        // linger. If the save holds the same itemId twice, the later entry's level wins.
        GameData.ppsItemLevels = new Dictionary<string, int>();
        if (prefs.ppsItems != null)
        {
            foreach (PPSItemSaveData item in prefs.ppsItems)
                GameData.ppsItemLevels[item.itemId] = item.level;
        }

        // Skills
        GameData.skillLevels = Obscure(prefs.skillLevels, GameData.skillLevels.Length);
        GameData.skillTreePrestigeLevels = Obscure(prefs.skillTreePrestigeLevels, GameData.skillTreePrestigeLevels.Length);
        GameData.skillPointsEarned = prefs.skillPointsEarned;
        GameData.skillPointsPending = prefs.skillPointsPending;
        GameData.skillPointsPremiumPurchase = prefs.skillPointsPremiumPurchase;
        // The skill point cost is refreshed only after all three skill point values are in, and
        // only when a SkillController exists.
        if (SkillController.Instance != null)
            SkillController.Instance.RefreshSkillPointCost();
        PrestigeController.Level = prefs.prestigeLevel;

        // Currencies: a count whose hash does not match is refused.
        RunicDust.RestoreCount(prefs.runicDust, prefs.runicHash);
        EnderPearls.RestoreCount(prefs.enderPearls, prefs.enderPearlHash);
        ArtifactDust.RestoreCount(prefs.artDust, prefs.artDustHash);

        // Records and plain counters
        RecordsController.LoadSerializedLists(prefs.RecordIntList, prefs.RecordDoubleList, prefs.RecordStringList);
        GameData.timeTravelCount = prefs.timeTravelCount;
        GameData.boostSecondsRemaining = prefs.boostSecondsRemaining;
        GameData.lastPurchaseDateUnix = prefs.lastPurchaseDateUnix;
        // Here and below, a list or string the save leaves null becomes an empty one, or a stated
        // default, instead of null in GameData.
        GameData.NewsMessagesPopupsSeen = prefs.newsMessagesPopupsSeen ?? new List<string>();
        GameData.specialEventPayload = prefs.specialEventList ?? "";
        GameData.bossQueueList = prefs.bossQueueList ?? "";
        GameData.updateRequired = prefs.updateRequired;
        GameData.FreeChestRunicCycleIndex = prefs.chestFcycle;
        GameData.easterUIEggsCollected = Fit(prefs.easterUIEggsCollected, GameData.easterUIEggsCollected.Length);
        GameData.snowmonVisitTimer = prefs.snowmonVisitTimer;
        GameData.bossRushTimer = prefs.bossRushTimer;
        GameData.bossRushLosses = prefs.bossRushLosses;
        GameData.lastActiveUniqueEvent = prefs.lastEventUniqueId ?? "";
        GameData.daysRewardedStreak = prefs.daysRewardedStreak;
        GameData.lastDailyDayRewarded = prefs.lastDailyDayRewarded;
        GameData.maxRewardStreak = prefs.maxRewardStreak;
        GameData.lastGemRewardArray = prefs.lastGemRewardArray ?? new int[0];
        GameData.tutorialRunicClaimed = prefs.tutorialRunicClaimed;
        GameData.specialOfferNextPrompt = prefs.specialOfferNextPrompt;
        GameData.offersPurchased = prefs.offersPurchased ?? new List<string>();
        GameData.eventPopupsSeen = prefs.eventPopupsSeen ?? new List<string>();
        GameData.checkedForContraptionUpdatePopup = prefs.checkedForContraptionUpdatePopup;
        GameData.runicMachineLastDay = prefs.runicMachineLastDay;
        GameData.runicMachineWatchCount = prefs.runicMachineWatchCount;
        GameData.friendPickaxeInviteProgress = prefs.friendPickaxeInviteProgress;
        GameData.lastBossSeasonEndTime = prefs.lastBossSeasonEndTime;
        GameData.lastBossSeasonId = prefs.lastBossSeasonId;
        GameData.BossSeasonKills = prefs.BossSeasonKills;
        GameData.lastSeasonalBossName = prefs.lastSeasonalBossName ?? "";
        GameData.lastSeasonalBossActive = prefs.lastSeasonalBossActive;
        GameData.lastSpookyCandyInChest = prefs.lastSpookyCandyInChest;
        GameData.pickFeatureHighlightNextPrompt = prefs.pickFeatureHighlightNextPrompt;
        GameData.pickaxeFeaturesPurchased = prefs.pickaxeFeaturesPurchased ?? new List<string>();
        GameData.CurrentLuckyPortalHealthRemain = prefs.luckyPortalCurrentHealthRemaining;
        GameData.IsLuckyPortalPending = prefs.isLuckyPortalPending;
        GameData.bossRushBestTimeLeaderboardId = prefs.bossRushBestTimeLeaderboardId;
        GameData.fishRodLevelArray = Fit(prefs.fishRodLevelArray, GameData.fishRodLevelArray.Length);
        GameData.hasSeenSunOverheatPopup = prefs.hasSeenSunOverheatPopup;
        GameData.localInboxRewards = prefs.localInboxRewards ?? new List<RewardData>();
        GameData.SpecialAMPCodesRedeemed = prefs.SpecialAMPCodesEntered ?? new List<string>();
        GameData.BossSecretCodes = prefs.BossSecretCodes ?? new List<string>();
        GameData.teamSelectionPopupRunicPromotionClaimed = prefs.teamSelectionPopupRunicPromotionClaimed ?? new List<string>();
        GameData.adCostsSaveData = prefs.adCostItemsWatched ?? new List<AdCostSaveData>();
        GameData.eventExpiringModalDayShown = prefs.eventExpiringModalDayShown;
        GameData.specialOffersTimeActive = prefs.currentSpecialOffers ?? new List<SpecialOfferSaveData>();
        GameData.AttemptToShowVersionPopup = prefs.AttemptToShowVersionPopup;
        GameData.VersionPopupsSeen = prefs.VersionPopupsSeen ?? new List<string>();
        GameData.eventBadges = prefs.eventBadges ?? new EventBadgeSaveData[0];
        GameData.achievementsEarned = prefs.achievementsEarned ?? new bool[0];
        GameData.GachievementsEarned = prefs.GachievementsEarned ?? new bool[0];
        GameData.SteamAchievementsEarned = prefs.SteamAchievementsEarned ?? new bool[0];
        // A save without this list gets true, true, false, not three false values.
        GameData.tempQuestTrackingList = prefs.tempQuestTrackingList ?? new[] { true, true, false };

        // Settings
        GameData.audioEnabled = prefs.audioEnabled;
        GameData.audioVolume = prefs.audioVolume;
        GameData.googlecloudenabled = prefs.googlecloudEnabled;
        GameData.vibrateEnabled = prefs.vibrate;
        GameData.vibrateCreepEnabled = prefs.vibrateCreepEnabled;
        GameData.shadowsEnabled = prefs.shadowsEnabled;
        GameData.batterySaverEnabled = prefs.batterySaverEnabled;
        GameData.vsyncEnabled = prefs.vSyncEnabled;
        GameData.chestNotifEnabled = prefs.chestNotifEnabled;
        GameData.hopperNotifEnabled = prefs.hopperNotifEnabled;
        GameData.bossNotifEnabled = prefs.bossNotifEnabled;
        GameData.abilityNotifEnabled = prefs.abilityNotifEnabled;
        GameData.furnaceNotifEnabled = prefs.furnaceNotifEnabled;
        GameData.isBlockBreakDisabled = prefs.blockBreakEnabled;
        GameData.isPickSwingDisabled = prefs.isPickSwingDisabled;
        GameData.isPickUpgradeFXDisabled = prefs.isPickUpgradeFXDisabled;
        GameData.audioBlockBreakDisabled = prefs.audioBlockBreakDisabled;
        GameData.gfxQualitySetting = prefs.gfxQualitySetting;
        // These three arrays are replaced only when the save has them; otherwise the current
        // arrays and their values stay.
        if (prefs.tutorialsCompleted != null)
            GameData.tutorialsCompleted = Fit(prefs.tutorialsCompleted, GameData.tutorialsCompleted.Length);
        if (prefs.BlockInvBiomeTabsExpanded != null)
            UIBlockInventoryTab.biomeTabExpanded = Fit(prefs.BlockInvBiomeTabsExpanded, UIBlockInventoryTab.biomeTabExpanded.Length);
        if (prefs.BlockFurnaceBiomeTabsExpanded != null)
            UIFurnaceBlockSelectScreen.biomeTabExpanded = Fit(prefs.BlockFurnaceBiomeTabsExpanded, UIFurnaceBlockSelectScreen.biomeTabExpanded.Length);
        GameData.pushTokenRegistered = prefs.pushTokenRegistered;
        GameData.lastSyncImportantPopupDay = prefs.lastSyncImportantPopupDay;
        GameData.ampCodesPromptShown = prefs.ampCodesPromptShown;
        GameData.subRenewalDismissed = prefs.subRenewalDismissed;
        GameData.statsPushed = prefs.statsPushed;
        GameData.segmentsChecked = prefs.segmentsChecked;
        PFNewsController.lastReadTime = prefs.newsRead;
        GameData.rateDisabled = prefs.rateDisabled;
        GameData.ratePopUpDayOfYear = prefs.lastRatePopUpDayOfTheYear;
        GameData.lastAppVersionIOSRatePrompted = prefs.lastAppVersionIOSRatePrompted ?? "";
        GameData.RateStatus = prefs.ratePopupStatus;
        GameData.UserAchievementAuth = prefs.achievementAuth;
        GameData.AchievementPopUpReply = prefs.achievementPopup;
        GameData.CloudPopupReply = prefs.CloudPopupReply;
        GameData.FBANtrackingSet = prefs.FBANtrackingSet;
        IronSourceObjectScript.isOfferwallEligible = prefs.offerWallEligible;

        // Subscription
        SubscriptionIAPController.PreviousSubscriber = prefs.previousSubscriber;
        SubscriptionIAPController.LastSaveSubscribed = prefs.lastSessionSubscribed;
        // The subscription dates are taken from the save only when the saved end date is later
        // than the one already held. For example, a held end date later than the saved one keeps
        // both the held start and end dates.
        if (SubscriptionIAPController.SubEndDate < prefs.subEndDate)
        {
            SubscriptionIAPController.SubStartDate = prefs.subStartDate;
            SubscriptionIAPController.SubEndDate = prefs.subEndDate;
        }
        EliteSubController.LastCollectDate = prefs.subLastDrawDate;

        // Chests
        if (prefs.chestMemory != null)
            ChestMemory.instance.counts = Fit(prefs.chestMemory, ChestMemory.instance.counts.Length);
        // Chest memory is changed only when saved, as the line above shows. The chest controller
        // is always restored; ResetGame makes this same call with nulls and zeros.
        ChestController.instance.RestoreSerializedData(prefs.chestTimers, prefs.chestSizes, prefs.freeChestTimers, prefs.chestShuffleSeed, prefs.chestDiscoverIndex);
        ChestDiscoverController.instance.wallBrokenProgress = prefs.chestDiscoverProgress;

        // Artifacts (saved from 3.0 on)
        if (!EncryptPrefs.IsOlderThanV3(version))
        {
            // Saves older than 3.0 skip this, so the artifacts keep the state ArtifactController
            // already had. A null list of extra slots is passed as an empty list.
            ArtifactController.instance.Deserialize(prefs.artifactPower, prefs.artifactState, prefs.artifactSeeds, prefs.artifactSlots,
                prefs.ArtifactAdditionalSlots ?? new List<AbilitySlotStruct>(), prefs.artifactNew, prefs.artifactCreateId, prefs.artifactLocked);
        }

        // Abilities
        AbilityController.DeserializeAbilities(prefs.AbilityContainers, prefs.AbilityAdditionalSlots);
        // The loop runs to the shorter of the equipped slots and the saved array, and slots past
        // the saved length keep their current ability. For example, saved [Bucket, None] with
        // cooldowns [30, 0] gives slot 0 Bucket on a 30 cooldown and slot 1 empty.
        for (int i = 0; i < AbilityController.AbilitiesEquipped.Length && prefs.AbilitiesEquipped != null && i < prefs.AbilitiesEquipped.Length; i++)
        {
            Ability ability;
            // A saved None, or a type missing from AbilityCollection, empties the slot.
            AbilityController.AbilitiesEquipped[i] = prefs.AbilitiesEquipped[i] != AbilityType.None
                && AbilityController.AbilityCollection.TryGetValue(prefs.AbilitiesEquipped[i], out ability) ? ability : null;
            // A cooldown restarts only when the slot is filled and the saved value at the same
            // index is positive.
            if (AbilityController.AbilitiesEquipped[i] != null && prefs.AbilityCooldowns != null && i < prefs.AbilityCooldowns.Length && prefs.AbilityCooldowns[i] > 0)
                AbilityController.AbilitiesEquipped[i].StartCoolDown(prefs.AbilityCooldowns[i]);
        }
        AbilityController.lastAbilitiesDeserialize(prefs.lastAbilitiesUsed);
        Ability last;
        AbilityController.LastAbilityUsed = prefs.LastAbilityUsed != AbilityType.None
            && AbilityController.AbilityCollection.TryGetValue(prefs.LastAbilityUsed, out last) ? last : null;
        // These lines index AbilityCollection directly, so they need LightningStrike, Bucket and
        // GasCompressor to be registered in it.
        AbilityController.AbilityCollection[AbilityType.LightningStrike].StackableUsageLevel = prefs.AnvilStackCount;
        (AbilityController.AbilityCollection[AbilityType.Bucket] as BucketAbility).CurrentBucketState = prefs.BucketState;
        Ability gas = AbilityController.AbilityCollection[AbilityType.GasCompressor];
        gas.HasGasCompressed = prefs.hasGasCompressed;
        gas.FillPercentLevel = prefs.currentGasCompressorCharge;
        gas.currentBlockFilledWith = prefs.currentGasCompressorBlockType;

        // Furnace: the selected block, the ad boost and a queue that was running (its ingredients
        // were taken when it started), which goes on from the seconds left on its craft.
        FurnaceController.SelectedBlock = prefs.furnaceBlock;
        // The static furnace values are set even when no FurnaceController exists; the boost
        // values and the current operation need an instance.
        FurnaceController.FurnaceActive = prefs.furnaceWasActive;
        FurnaceController.CraftQueueSize = prefs.furnaceQueueCount;
        FurnaceController.CraftQueueTotalSize = prefs.furnaceQueueTotal;
        if (FurnaceController.Instance != null)
        {
            FurnaceController.Instance.AdBoostDurationSec = prefs.furnaceBoostTime;
            FurnaceController.Instance.BoostLevel = (FurnaceBoostLevel)prefs.furnaceBoostLevel;
            // An active furnace resumes an operation on the saved block with the saved remaining
            // seconds. An inactive furnace gets no operation.
            FurnaceController.Instance.CurrentOperation = prefs.furnaceWasActive
                ? new FurnaceController.FurnaceOperation { CraftedBlock = prefs.furnaceBlock, RemainingCraftTime = prefs.furnaceRemainingSecondsOnOp } : null;
        }

        // Pickaxe scripts' state
        PickaxeController.SonosTracksHeard = prefs.SonosTracksListenedTo ?? new List<SonoPickaxeScript.SonoAudioTracks>();
        RunicPickaxeScript.RunicBuildUpForPickaxeExplosion = prefs.RunicBuildUpForPickaxeExplosion;
        SolarPickaxeScript.CurrentCharges = prefs.SolarPickaxeCharges;
        LunarPickaxeScript.CurrentCharges = prefs.LunarPickaxeCharges;
        EnderChestPickaxeScript.EnderPearlsUnlocked = prefs.enderPearlsFromEnderChestPickaxe;
        EnderChestPickaxeScript.EnderChestsOpened = prefs.enderChestsFromEnderChestPickaxe;
        PencilPickaxeScript.HasReceivedRunic = prefs.HasCollectedRunicFromDark;
        PencilPickaxeScript.HasReceivedEnderPearls = prefs.HasCollectedEnderFromDark;
        PencilPickaxeScript.HasEnteredPencilCode = prefs.HasEnteredPencilSecretCode;
        MergeCrafterPickaxeScript.MergePickaxeBlockQuantity = prefs.mergePickaxeBlockCount;
        MergeCrafterPickaxeScript.MergePickaxeLevel = prefs.mergePickaxeLevel;
        // The favourites are rebuilt from scratch: each saved pickaxe maps to true, and a pickaxe
        // left out of the list has no entry.
        PickaxeController.PickaxesFavorited = new Dictionary<Pickaxe, bool>();
        if (prefs.FavoritePickaxes != null)
        {
            foreach (Pickaxe pickaxe in prefs.FavoritePickaxes)
                PickaxeController.PickaxesFavorited[pickaxe] = true;
        }
        DiscoveryController.discoveryBlockProgress = prefs.discoveryBlockProgress;
        DiscoveryController.discoveryLastProcTime = prefs.discoveryLastProcTime;
        PickSyncController.m_blocksLeft = prefs.pickSinkBlocksLeft;
        PickSyncController.m_LastBlockEmpty = prefs.pickSinkLastBlockEmpty;
        PickSyncController.m_freeRefills = prefs.pickSinkFreeRefills;
        PickSyncController.pickSyncBlocks = prefs.pickSyncPicks;
        TeleportAbility.wasteLandTracker = prefs.wasteLandTracker;
        TeleportAbility.skyTracker = prefs.skyTracker;
        TeleportAbility.herobrineTracker = prefs.herobrineTracker;

        // Other systems
        MythicalBlockController.GiftOfConquerorPending = prefs.GOCPending;
        // Mythical items are deserialized only when some were saved. The definitions are built
        // first if missing, in the same order Save uses.
        if (prefs.mythicalItems != null && prefs.mythicalItems.Count > 0)
        {
            if (MythicalBlockController.MythicalItemDefinitions == null && MythicalBlockController.Instance != null)
                MythicalBlockController.Instance.UpdateMythicalItemDefinitions();
            MythicalBlockController.DeserializeMythicItems(prefs.mythicalItems);
        }
        StatusEffectController.Deserialize(prefs.StatusEffects);
        // The CTA list is left as it was when the save has none.
        if (prefs.CTAList != null)
            UICTAController.Deserialize(prefs.CTAList);
        BossControllerNew.blocksForSummon = prefs.bossBlocks;
        BossControllerNew.bossSummonTimerRemaining = prefs.bossTimerRemaining;
        BossControllerNew.BossSummonIndex = prefs.bossSummons;
        BossControllerNew.bossOverrideData = prefs.bossOverride;
        EventController.EventOverride = prefs.eventOverride;
        BiomeController.biomeTimers = prefs.biomeTimers ?? new List<BiomeTimer>();
        ScrollEventController.placementsFound = prefs.scrollsFound ?? new List<string>();
        SegmentController.SetSegmentIDs(prefs.segments);
        // A save without team data gets a fresh default TeamSaveData, as a new game does.
        TeamManager.TeamSelectedSaveData = prefs.teamSaveData ?? new TeamSaveData();
        TeamManager.teamTrackSaveDataList = prefs.teamSelectedRecords ?? new List<TeamTrackSaveData>();
        // This call clears the waiting items first, so a null list leaves none. Each entry splits
        // at its last ':', so "a:b:2" adds 2 of item "a:b", and an entry without a numeric tail is
        // skipped.
        InventoryController.SetUnclaimedItemsFromStrings(prefs.unclaimedInventory);
        UIHeartEventScreen.LastTabIndexMarked = prefs.lastTabSelectedHeart;
        // The garden values are restored only when a GardenController exists; otherwise the saved
        // garden state is not applied.
        if (GardenController.instance != null)
        {
            GardenController.instance.hasSeenGardenInfoPopup = prefs.hasSeenGardenInfoPopup;
            GardenController.instance.gardenPotStates = prefs.gardenPotStates ?? new List<GardenPotState>();
        }
        // The saved goals replace the current list, and a null list leaves it empty.
        MissionController.Instance.Deserialize(prefs.missionGoals);

        // The pickaxe in hand and the biome last played
        PickaxeController.SwitchPickaxe(prefs.activePickaxe);
        // A saved biome that is not unlocked now is not entered, and the current biome stays.
        if (BiomeController.IsBiomeUnlocked(prefs.activeBiome))
            BiomeController.SetBiome(prefs.activeBiome);
        // PPS is recomputed last, after every level and item it may read has been put back.
        GameData.updatePPS();
    }

    static DateTime FromFileTime(string fileTime, DateTime fallback)
    {
        long value;
        // long.TryParse fails on null, empty or non-numeric text, which gives the fallback.
        // Otherwise the value is read as a UTC file time, counted in 100-nanosecond ticks from
        // 1601.
        return long.TryParse(fileTime, out value) ? DateTime.FromFileTimeUtc(value) : fallback;
    }

    /// <summary>The saved array at the current length: cut, or padded with default values.</summary>
    static T[] Fit<T>(T[] saved, int length)
    {
        // With saved [4,7,9], a length of 2 gives [4,7] and a length of 5 gives [4,7,9,0,0]. A
        // null saved array gives all default values.
        T[] array = new T[length];
        if (saved != null)
            Array.Copy(saved, array, Math.Min(length, saved.Length));
        return array;
    }

    /// <summary>
    /// This fits the array the same way Fit does, but converts each int into an ObscuredInt as it
    /// is stored. Slots the save lacks keep the default value.
    /// </summary>
    static ObscuredInt[] Obscure(int[] saved, int length)
    {
        ObscuredInt[] array = new ObscuredInt[length];
        for (int i = 0; saved != null && i < length && i < saved.Length; i++)
            array[i] = saved[i];
        return array;
    }

    /// <summary>
    /// This is the bool counterpart: each saved flag becomes an ObscuredBool, and missing slots
    /// stay false.
    /// </summary>
    static ObscuredBool[] Obscure(bool[] saved, int length)
    {
        ObscuredBool[] array = new ObscuredBool[length];
        for (int i = 0; saved != null && i < length && i < saved.Length; i++)
            array[i] = saved[i];
        return array;
    }
}
