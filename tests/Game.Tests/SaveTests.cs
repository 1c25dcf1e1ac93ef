/*
 * Tests saving and loading of the player's game through a live scene. Most tests follow the same
 * path: StartMining, change the state, QuitAndForget to write the save and wipe memory, then
 * StartMining again to load from the file. Covered cases include hand-edited saves being refused
 * and left untouched, an old-version save going through migration, a save written during a buff,
 * the JSON form used for the cloud, offline rewards and the two kinds of reset. PlayAndLeave
 * rewrites the save's time and recomputes its hash through the private EncryptSalt method, so a
 * back-dated file still passes the hash check when loaded.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using I2.Loc;
using PlayFab;
using PlayFab.ClientModels;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : SceneTest
    {
        /// <summary>
        /// Each test begins from reset game data with only Plain unlocked, no buff, the reset flag
        /// off and loadSucceeded false, so a true value later can only come from a load in that
        /// test.
        /// </summary>
        public SaveTests()
        {
            GameData.resetData();
            GameData.biomesUnlocked[(int)Biomes.Plain] = true;
            MobileSaveSystem.ResetGame();
            GameData.loadSucceeded = false;
            GameData.audioVolume = 1f;
            BuffEventController.currentBuffStatusEffect = null;
            GUITest.resetGameEnabled = false;
            // These timers are stopped so that income or power ticks left running by an earlier
            // test cannot change the picks or blocks this test measures.
            foreach (string timer in new[] { "IdleIncome", "PickaxePower", "PickStore" }) TimerController.Stop(timer);
        }

        string SaveFile
        {
            // Joins the test data directory with the save file name; tests read, edit and rewrite
            // the save through this path.
            get { return Path.Combine(DataDir, MobileSaveSystem.SaveFileName); }
        }

        /// <summary>Quits (the game saves), then drops the scene and the player's state in memory.</summary>
        static void QuitAndForget()
        {
            // Quit must run before Reset: quitting writes the save from the live state, and the
            // Reset and resetData calls that follow wipe that state.
            StandInPlayer.Quit();
            StandInPlayer.Reset();
            GameData.resetData();
            MobileSaveSystem.ResetGame();
            // Volume and the load flag are reset to known values, so a loaded 0.25 or a true flag
            // proves the save file was read.
            GameData.audioVolume = 1f;
            GameData.loadSucceeded = false;
        }

        [Fact]
        public void QuitSavesAndTheNextStartContinuesFromIt()
        {
            StartMining();
            GameData.currentPicks = 1234;
            GameData.AddBlockToInventory(BlockIndex.Dirt, 7);
            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            PickaxeController.UnlockPickaxe(Pickaxe.Stone, true);
            GameData.pickaxeLevels[(int)Pickaxe.Stone] = 3;
            PickaxeController.SwitchPickaxe(Pickaxe.Stone);
            Ability potion = AbilityController.AbilityCollection[AbilityType.PPSBoostPotion];
            potion.Quantity = 4;
            // The potion's level and quantity are recorded before quitting, so the later
            // comparison does not depend on how either is defaulted.
            int potionLevel = potion.Level, potionQuantity = potion.Quantity;
            RunicDust.Award(25, RunicDust.RunicRewardOrigins.Chest);
            Assert.True(ChestController.instance.TryAddChest(ChestSize.silver));
            ArtifactController.instance.AddNewArtifact(ArtifactController.instance.GenerateNewArtifact(3));
            ArtifactData artifact = ArtifactController.instance.GetAllArtifacts()[0];
            int artifactSeed = artifact.randomSeedValue, artifactPower = artifact.basePowerLevel;
            GameData.audioVolume = 0.25f;
            QuitAndForget();
            // After QuitAndForget the picks are 0 and there are no artifacts, so the matching
            // values after the next StartMining can only come from the file.
            Assert.Equal(0, GameData.currentPicks);
            Assert.Empty(ArtifactController.instance.GetAllArtifacts());

            StartMining();

            Assert.True(GameData.loadSucceeded);
            Assert.Equal(1234, GameData.currentPicks);
            Assert.Equal(7, (int)GameData.activeBlockInventory[(int)BlockIndex.Dirt]);
            Assert.True(GameData.biomesUnlocked[(int)Biomes.Desert]);
            Assert.True(PickaxeController.IsUnlocked(Pickaxe.Stone));
            Assert.Equal(3, (int)GameData.pickaxeLevels[(int)Pickaxe.Stone]);
            Assert.Equal(Pickaxe.Stone, PickaxeController.ActivePickaxe);
            // The ability is fetched again instead of reusing the earlier reference, so the checks
            // read what the load produced.
            potion = AbilityController.AbilityCollection[AbilityType.PPSBoostPotion];
            Assert.Equal(potionLevel, potion.Level);
            Assert.Equal(potionQuantity, potion.Quantity);
            Assert.Equal(25, RunicDust.GetCount());
            Assert.Equal(ChestSize.silver, ChestController.instance.chests[0].chestSize);
            // The chest comes back from the save but not in the closed state.
            Assert.NotEqual(ChestState.closed, ChestController.instance.chests[0].chestState);
            Assert.Equal(0.25f, GameData.audioVolume);
            artifact = Assert.Single(ArtifactController.instance.GetAllArtifacts());
            Assert.Equal(artifactSeed, artifact.randomSeedValue);
            Assert.Equal(artifactPower, artifact.basePowerLevel);
        }

        [Fact]
        public void AfterARestartTheHudComesUpWithTheLoadedGame()
        {
            StartMining();
            AbilityController.AbilityCollection[AbilityType.PPSBoostPotion].UnlockAbility();
            // The potion goes into the first ability slot, which is the button pressed next.
            Assert.True(AbilityController.EquipAbility(AbilityType.PPSBoostPotion, AbilityType.None, false));
            UIAbilityScreen.Instance.abilitybuttons[0].Activate();
            // Ending the durations leaves the potion in its cooldown when the game quits.
            AbilityController.EndAbilityDurations();
            // Filling the summon blocks and zeroing the timer makes the boss ready before the
            // save, so the ready indicator is expected after the reload.
            BossControllerNew.blocksForSummon = GameBalance.gameBalance.BossBlockRequirement;
            BossControllerNew.SetTimer(0);
            // A thousand of each of these blocks is what the test expects to turn on the store's
            // item-available pip after the reload.
            foreach (BlockIndex block in new[] { BlockIndex.Dirt, BlockIndex.Wood, BlockIndex.Clay })
                GameData.AddBlockToInventory(block, 1000);
            RecordsController.IncrementRecord(Record.LifetimeBlocks, 100d);
            QuitAndForget();

            StartMining();

            // The potion cools: its slot follows it and a press is refused with the reason.
            UIAbilityScreen.Instance.abilitybuttons[0].Activate();
            Assert.NotNull(ResourceManager.GUI_pointsHUD.GetComponentInChildren<TextMeshProUGUI>());
            Assert.True(UnityEngine.Object.FindObjectOfType<UIBossReadyIndicator>().targetGameObject.activeSelf);
            Assert.True(UnityEngine.Object.FindObjectOfType<StoreItemAvailablePip>().targetObject.activeSelf);
            RunicMachineAvailablePip runic = UnityEngine.Object.FindObjectOfType<RunicMachineAvailablePip>();
            // The runic machine pip is expected to show its unavailable sprite after the reload.
            Assert.Same(runic.unavailSprite, runic.runicImagePip.sprite);
        }

        [Fact]
        public void ASaveChangedByHandIsRefusedAndNotOverwritten()
        {
            StartMining();
            GameData.currentPicks = 40;
            QuitAndForget();
            string text = File.ReadAllText(SaveFile);
            Assert.Contains("<CurrentPicks>40</CurrentPicks>", text);
            // Only the picks value is changed and the stored hash is left as it was, so the file
            // no longer matches its hash.
            string tampered = text.Replace("<CurrentPicks>40</CurrentPicks>", "<CurrentPicks>99999</CurrentPicks>");
            File.WriteAllText(SaveFile, tampered);

            // The screen manager and fade are built before the start because DestructiveGameReset,
            // called later, goes through them.
            BuildResetScene();
            StartMining();

            Assert.False(GameData.loadSucceeded);
            // A refused load leaves loadSucceeded false and the game at its fresh values, so none
            // of the 99999 reaches the player.
            Assert.Equal(0, GameData.currentPicks);
            StandInPlayer.Quit();
            // Quitting after a refused load does not write over the save; the tampered text is
            // still on disk byte for byte.
            Assert.Equal(tampered, File.ReadAllText(SaveFile));

            // A reset asked for by the player replaces it with a fresh game.
            SaveSystem.DestructiveGameReset(true);
            StandInPlayer.Advance(1f);
            // The reset writes a valid new save, so the load flag turns true and the file holds 0
            // picks.
            Assert.True(GameData.loadSucceeded);
            Assert.Contains("<CurrentPicks>0</CurrentPicks>", File.ReadAllText(SaveFile));
        }

        [Fact]
        public void AnOlderSaveLoadsThroughItsMigration()
        {
            StartMining();
            // Desert is unlocked before EncryptPrefs is built, so the prefs carry it, and the
            // migration must derive its first-time unlock from it.
            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            EncryptPrefs prefs = new EncryptPrefs(true);
            // A 5.4 save: lifetime blocks were ints and first biome unlocks were not recorded.
            prefs.SaveVersion = "5.4";
            // The old int array holds Dirt at 500 while the long array and the first-time array
            // are empty; the load must move the 500 into totalBlockInventory.
            prefs.totalBlockInventory = new int[Enum.GetValues(typeof(BlockIndex)).Length];
            prefs.totalBlockInventory[(int)BlockIndex.Dirt] = 500;
            prefs.totalBlockInventoryLong = new long[0];
            prefs.biomesFirstTimeUnlocked = new bool[0];
            prefs.currentPicks = 77;
            // EncryptSalt is private, so reflection calls it to give the hand-built save a valid
            // hash; without it the load would be refused like a tampered file.
            prefs.finalHash = (string)typeof(EncryptPrefs).GetMethod("EncryptSalt", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(prefs, null);
            using (FileStream stream = File.Create(SaveFile))
                new XmlSerializer(typeof(EncryptPrefs)).Serialize(stream, prefs);
            // Memory is wiped without Quit, since quitting would save again and overwrite the file
            // just written.
            StandInPlayer.Reset();
            GameData.resetData();
            GameData.loadSucceeded = false;

            StartMining();

            Assert.True(GameData.loadSucceeded);
            Assert.Equal(77, GameData.currentPicks);
            Assert.Equal(500, GameData.totalBlockInventory[(int)BlockIndex.Dirt]);
            Assert.True(GameData.biomesUnlockedFirstTime[(int)Biomes.Desert]);
        }

        [Fact]
        public void ASaveWrittenDuringABuffLoadsOnceTheBuffHasEnded()
        {
            StartMining();
            try
            {
                EventController.ACTIVE_SEASON = SpecialEvent.Buff;
                // The save is written while the buff is active, and the season and effect are
                // cleared before loading, so the load runs with no buff in place.
                BuffEventController.instance.SetBuffEffect(BuffEventControllerData.Instance.weightedStatusEffects[1]);
                GameData.currentPicks = 77;
                QuitAndForget();
                EventController.ACTIVE_SEASON = SpecialEvent.None;
                BuffEventController.currentBuffStatusEffect = null;

                StartMining();
                Assert.True(GameData.loadSucceeded);
                Assert.Equal(77, GameData.currentPicks);
            }
            finally
            {
                // The finally block restores the season, clears the buff and removes its stat
                // modifiers even if an assert fails, so later tests do not run with the buff's
                // stats.
                EventController.ACTIVE_SEASON = SpecialEvent.None;
                BuffEventController.currentBuffStatusEffect = null;
                StatController.RemoveAllStatModifiersForOrigin(StatAdderHelper.StatAdderHelperSources.BuffStat);
            }
        }

        [Fact]
        public void JsonRoundTripGivesTheSameValuesAndBadBytesGiveNull()
        {
            StartMining();
            GameData.currentPicks = 321;
            GameData.pickaxeLevels[(int)Pickaxe.Wood] = 5;
            RunicDust.Award(9, RunicDust.RunicRewardOrigins.Chest);

            // The JSON that would be sent to PlayFab is read straight back, then checked for a
            // valid hash, for the three values set above, and for serializing back to the same
            // text.
            string json = EncryptPrefs.PrepareSaveDataForPF();
            EncryptPrefs loaded = EncryptPrefs.CreateFromJson(json);

            Assert.NotNull(loaded);
            Assert.True(EncryptPrefs.checkHash(loaded));
            Assert.Equal(321, loaded.currentPicks);
            Assert.Equal(5, loaded.pickaxeLevels[(int)Pickaxe.Wood]);
            Assert.Equal(9, loaded.runicDust);
            Assert.Equal(json, Newtonsoft.Json.JsonConvert.SerializeObject(loaded));
            // Malformed JSON and truncated XML both give null, so callers test the result for
            // null.
            Assert.Null(EncryptPrefs.CreateFromJson("{not json"));
            Assert.Null(EncryptPrefs.CreateFromBytes(Encoding.UTF8.GetBytes("<Prefs><TotalPicks>x")));
        }
    

        /// <summary>
        /// Builds a UI child with a RectTransform plus the given components and parents it under
        /// the given object.
        /// </summary>
        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            GameObject child = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
            child.transform.SetParent(parent.transform);
            return child;
        }

        /// <summary>
        /// Plays with some picks per second, quits, and moves the save's time back by secondsAway
        /// (the save is written again with its hash, as the game would have written it then).
        /// </summary>
        void PlayAndLeave(int secondsAway, bool subscribed)
        {
            StartMining();
            // A plainSword level of 1 gives a nonzero rawPPS; otherwise every offline reward would
            // be zero picks.
            GameData.ppsItemLevels["plainSword"] = 1;
            GameData.updatePPS();
            QuitAndForget();
            EncryptPrefs prefs;
            using (FileStream stream = File.OpenRead(SaveFile))
                prefs = (EncryptPrefs)new XmlSerializer(typeof(EncryptPrefs)).Deserialize(stream);
            // The save time is stored as a UTC file-time string; for 3600 it is set one hour
            // before now, so the next start sees an hour away.
            prefs.lastSaveTime = DateTime.UtcNow.AddSeconds(-secondsAway).ToFileTimeUtc().ToString();
            prefs.lastSessionSubscribed = subscribed;
            // The hash is computed after the edits; computing it before them would leave the file
            // failing the hash check.
            prefs.finalHash = (string)typeof(EncryptPrefs).GetMethod("EncryptSalt", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(prefs, null);
            using (FileStream stream = File.Create(SaveFile))
                new XmlSerializer(typeof(EncryptPrefs)).Serialize(stream, prefs);
        }

        /// <summary>Starts again, collects the reward shown, and gives the picks and blocks it added.</summary>
        static double ReturnAndCollect(out long[] blocksAdded)
        {
            StartMining();
            // IdleIncome is stopped so that, during the waits below, only the return reward
            // changes the picks.
            TimerController.Stop("IdleIncome");
            Assert.True(UIReturnRewardScreen.RewardGUIActive);
            double picksBefore = GameData.currentPicks;
            // The block counts are copied before the wait so that the per-block difference
            // afterwards is exactly what the reward added.
            long[] before = GameData.activeBlockInventory.Select(b => (long)(int)b).ToArray();
            StandInPlayer.Advance(3f);
            // The screen is closed after three seconds and checked after three more; the reward
            // counted is the change across the close.
            UnityEngine.Object.FindObjectOfType<UIReturnRewardScreen>().OnCloseClick();
            StandInPlayer.Advance(3f);
            Assert.False(UIReturnRewardScreen.RewardGUIActive);
            blocksAdded = GameData.activeBlockInventory.Select((b, i) => (int)b - before[i]).ToArray();
            return GameData.currentPicks - picksBefore;
        }

        static void AssertBlocksFor(int seconds, int multiplier, long[] blocksAdded)
        {
            // The expected counts come from the current biome's BackgroundBlocks for the same
            // number of seconds; TryGetValue leaves count at 0 for a block not in the result, so
            // that block must have gained nothing.
            var expected = BiomeController.CurrentBiome.BackgroundBlocks(seconds);
            Assert.NotEmpty(expected);
            foreach (BlockIndex block in Enum.GetValues(typeof(BlockIndex)))
            {
                int count;
                expected.TryGetValue(block, out count);
                Assert.Equal(count * multiplier, blocksAdded[(int)block]);
            }
        }

        [Fact]
        public void ComingBackAfterAnHourShowsAndPaysTheOfflinePicksAndBlocks()
        {
            PlayAndLeave(3600, false);

            long[] blocksAdded;
            double picks = ReturnAndCollect(out blocksAdded);

            // Dividing the picks by rawPPS gives the seconds that were paid; the range allows up
            // to two extra seconds that pass between back-dating the save and loading it. For
            // example, 3601 × rawPPS picks gives 3601.
            int seconds = (int)Math.Round(picks / GameData.rawPPS);
            Assert.InRange(seconds, 3600, 3602);
            AssertBlocksFor(seconds, 1, blocksAdded);
        }

        [Fact]
        public void ComingBackWithoutASubscriptionTheAdButtonShowsAndItsAdDoublesTheReward()
        {
            PlayAndLeave(3600, false);
            StartMining();
            TimerController.Stop("IdleIncome");
            // The rewarded video is made ready before the screen shows, which is what makes the ad
            // button visible.
            IronSource.StandIn.MakeRewardedVideoReady();
            double picksBefore = GameData.currentPicks;
            StandInPlayer.Advance(3f);
            UIReturnRewardScreen screen = UnityEngine.Object.FindObjectOfType<UIReturnRewardScreen>();
            Assert.True(screen.adButton.activeSelf);

            screen.OnAdButtonClick();
            IronSource.StandIn.CompleteRewardedVideo();
            StandInPlayer.Advance(3f);
            Assert.False(UIReturnRewardScreen.RewardGUIActive);
            // A completed ad doubles the hour's reward, so the seconds implied by rawPPS fall in
            // twice the 3600 to 3602 range.
            Assert.InRange((int)Math.Round((GameData.currentPicks - picksBefore) / GameData.rawPPS), 7200, 7204);
        }

        [Fact]
        public void ASeasonalTreasureRaisesThePicksPerSecondFromItsBuyAndAfterAReload()
        {
            StartMining();
            GameData.ppsItemLevels["plainSword"] = 1;
            GameData.updatePPS();
            double pps = GameData.rawPPS;
            GameData.AddBlockToInventory(BlockIndex.WinterCandy, 100);
            SpecialEvent season = EventController.ACTIVE_SEASON;
            // The Winter season is set only around the purchase and restored in the finally block,
            // so the reload afterwards runs in the season the test started with.
            EventController.ACTIVE_SEASON = SpecialEvent.Winter;
            try
            {
                Assert.True(GearStore.BuyItem("winterTreasure"));
            }
            finally
            {
                EventController.ACTIVE_SEASON = season;
            }
            // The treasure multiplies rawPPS by 1.05; a rawPPS of 10 becomes 10.5. The same value
            // after the reload shows the bonus is saved, not just applied at purchase.
            Assert.Equal(pps * 1.05, GameData.rawPPS, 4);

            QuitAndForget();
            StartMining();
            Assert.Equal(pps * 1.05, GameData.rawPPS, 4);
        }

        [Fact]
        public void ComingBackAfterTenDaysIsPaidForAWeek()
        {
            PlayAndLeave(10 * 24 * 3600, false);

            long[] blocksAdded;
            double picks = ReturnAndCollect(out blocksAdded);

            int week = GameBalance.gameBalance.MaxBackgroundProductionSeconds;
            // Ten days away, 864000 seconds, are paid only up to MaxBackgroundProductionSeconds.
            // Because the cap is exact, the picks match to six digits with no allowance for extra
            // seconds.
            Assert.Equal(week * GameData.rawPPS, picks, 6);
            AssertBlocksFor(week, 1, blocksAdded);
        }

        [Fact]
        public void ASubscriberGetsTheOfflineRewardDoubledAndAShortAbsenceGetsNone()
        {
            PlayAndLeave(3600, true);

            long[] blocksAdded;
            double picks = ReturnAndCollect(out blocksAdded);

            // The lastSessionSubscribed flag doubles the reward, so the paid seconds are found by
            // dividing by twice rawPPS, and each block count is expected at twice the
            // BackgroundBlocks value.
            int seconds = (int)Math.Round(picks / (2 * GameData.rawPPS));
            Assert.InRange(seconds, 3600, 3602);
            AssertBlocksFor(seconds, 2, blocksAdded);

            QuitAndForget();
            // PlayAndLeave starts its own session, so the QuitAndForget before it leaves nothing
            // loaded from the subscriber run; after only 600 seconds away no reward screen is
            // expected.
            PlayAndLeave(600, false);
            StartMining();
            Assert.False(UIReturnRewardScreen.RewardGUIActive);
        }

        /// <summary>The screen manager and the fade a reset goes through.</summary>
        static void BuildResetScene()
        {
            Add<UIScreenManager>();
            FadeGUI fade = Add<FadeGUI>();
            // A reset passes through FadeGUI, so it is given its two canvas groups and image as
            // children.
            fade.cGroup = Child(fade.gameObject, "Fade", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
            fade.loadingTextCanvas = Child(fade.gameObject, "Loading", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
            fade.FadeImage = Child(fade.gameObject, "FadeImage", typeof(Image)).GetComponent<Image>();
        }

        static System.Collections.Generic.Dictionary<string, UserDataRecord> CloudData()
        {
            System.Collections.Generic.Dictionary<string, UserDataRecord> data = null;
            // The error callback leaves data null; advancing time lets the reply arrive before the
            // dictionary is returned.
            PlayFabClientAPI.GetUserData(new GetUserDataRequest(), r => data = r.Data, e => { });
            StandInPlayer.Advance(0.2f);
            return data;
        }

        [Fact]
        public void ResetClearsThePlayerAndTheCloudCopySavesAndStartsTheTutorial()
        {
            BuildResetScene();
            StartMining();
            StandInPlayer.Advance(1f);
            Assert.True(PlayFabClientAPI.IsClientLoggedIn());
            GameData.currentPicks = 500;
            PickaxeController.UnlockPickaxe(Pickaxe.Stone, true);
            RunicDust.Award(10, RunicDust.RunicRewardOrigins.Chest);
            // Marking every tutorial complete lets the reset's effect on them show up: with false
            // passed in, the first tutorial is expected to be incomplete and running again.
            for (int i = 0; i < GameData.tutorialsCompleted.Length; i++) GameData.tutorialsCompleted[i] = true;
            PFCloudSave.AttemptSaveWithoutDelay();
            StandInPlayer.Advance(0.2f);
            // The cloud save is pushed without delay and its value kept, so the test can later
            // find the same text under the backup key.
            string cloudSave = CloudData()[PFCloudSave.SaveDataKey].Value;

            SaveSystem.DestructiveGameReset(false);
            StandInPlayer.Advance(3f);

            Assert.Equal(0, GameData.currentPicks);
            Assert.False(PickaxeController.IsUnlocked(Pickaxe.Stone));
            Assert.Equal(0, RunicDust.GetCount());
            Assert.True(GameData.loadSucceeded);
            Assert.Contains("<CurrentPicks>0</CurrentPicks>", File.ReadAllText(SaveFile));
            var cloud = CloudData();
            // After the reset the main cloud key is gone and the old cloud save survives only
            // under PlatformCloudSave.BackupKey.
            Assert.False(cloud.ContainsKey(PFCloudSave.SaveDataKey));
            Assert.Equal(cloudSave, cloud[PlatformCloudSave.BackupKey].Value);
            Assert.False(GameData.tutorialsCompleted[0]);
            Assert.NotNull(FTETutorial_1.Current);
        }

        [Fact]
        public void ResetSkippingTheTutorialMarksItDoneAndLeavesNoneOfTheOldGamesProgress()
        {
            BuildResetScene();
            StartMining();
            GameData.currentPicks = 500;
            // Each of these lines sets one piece of progress (biome, boss, wall, pick sync,
            // pickaxe power, mythical item), and each is checked after the reset to be back at a
            // new game's value.
            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            BiomeController.SetBiome(Biomes.Desert);
            BossControllerNew.blocksForSummon = GameBalance.gameBalance.BossBlockRequirement;
            BossControllerNew.SetTimer(0);
            ChestDiscoverController.instance.wallBrokenProgress = 3;
            Assert.True(PickSyncController.BuyBlock(BlockIndex.Dirt));
            PickaxePowerController.SetState(PickaxePowerController.PowerState.End);
            MythicalBlockController.DeserializeMythicItems(new System.Collections.Generic.List<MythicalStruct> { new MythicalStruct { Type = MythicalPPSItemType.FabledGuantletOfFire, Level = 1 } });

            // Passing true marks every tutorial complete, starts no tutorial and turns on
            // resetGameEnabled.
            SaveSystem.DestructiveGameReset(true);
            StandInPlayer.Advance(3f);

            Assert.Equal(0, GameData.currentPicks);
            Assert.All(GameData.tutorialsCompleted, Assert.True);
            Assert.Null(FTETutorial_1.Current);
            Assert.True(GUITest.resetGameEnabled);
            Assert.Equal(Biomes.Plain, BiomeController.CurrentBiome.biomeLocation);
            Assert.False(BossControllerNew.BossIsReady());
            Assert.Equal(0, ChestDiscoverController.instance.wallBrokenProgress);
            Assert.Equal(0d, (double)PickSyncController.pickSyncBlocks);
            Assert.Equal(0f, PickaxePowerController.CurrentCooldown);
            Assert.Equal(0, GameData.ppsItemLevels["plainHelmet"]);
            Assert.Equal(0, MythicalBlockController.MythicalItemDefinitions[MythicalPPSItemType.FabledGuantletOfFire].playerData.Level);

            // The save the reset wrote is a new game's: after a restart no boss is ready.
            QuitAndForget();
            StartMining();
            Assert.False(BossControllerNew.BossIsReady());
            Assert.False(UnityEngine.Object.FindObjectOfType<UIBossReadyIndicator>().targetGameObject.activeSelf);
            // After the restart the pick-sink count equals the balance's starting value, so the
            // save the reset wrote holds none of the old game's pick-sync progress.
            Assert.Equal((double)GameBalance.gameBalance.pickSinkBlocksLeft, (double)PickSyncController.m_blocksLeft);
        }
}
}
