/*
 * Checks what the game's start sets up and what survives a restart: GameLogic's delayed actions
 * and orientation passes, prefs saved on quit, a hashed balance file, the prestige and skill point
 * prices, a cooling ability and a running smelt, block-break progress, the tutorial's pick store
 * chest and the daily reward streak. The constructor clears static player state (GameData, the
 * save system, pick sync, the furnace, the biome) because earlier tests in the same process leave
 * theirs in memory. StartHost builds the scene and runs one frame of 1/30 s so GameLogic's Start
 * runs. Restart quits so the game saves, unloads the scene, clears the same in-memory state and
 * starts again on the same data folder, so whatever is asserted after it must have come from the
 * saved files.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : SceneTest
    {
        public StartTests()
        {
            // The player's state as a new process has it: earlier tests leave theirs in memory.
            GameData.resetData();
            MobileSaveSystem.ResetGame();
            PickSyncController.Reset();
            // A fixed spend rate gives each test the same pick store behaviour whatever an earlier
            // test chose.
            PickSyncController.s_spendRate = PickSyncController.PickSpendRate.Single;
            FurnaceController.FurnaceActive = false;
            // CurrentBiome is cleared through reflection on its static property.
            typeof(BiomeController).GetProperty("CurrentBiome").SetValue(null, null);
            GameData.loadSucceeded = false;
        }

        /// <summary>The host's start: its scene, then one frame (GameLogic's Start).</summary>
        static void StartHost()
        {
            Program.BuildScene();
            StandInPlayer.Tick(1f / 30f);
        }

        /// <summary>Quit (the game saves), then a second start on the same data folder, the player's state in memory forgotten.</summary>
        static void Restart()
        {
            // Quit comes before Unload so the game saves while its objects still exist.
            Application.Quit();
            Unload();
            GameData.resetData();
            MobileSaveSystem.ResetGame();
            GameData.loadSucceeded = false;
            FurnaceController.FurnaceActive = false;
            StartHost();
        }

        [Fact]
        public void StartCoroutineWithDelayRunsTheActionOnlyOnceTheDelayHasPassed()
        {
            var logic = Add<GameLogic>();
            StandInPlayer.Tick(0.1f);
            Assert.Same(logic, GameLogic.Instance);
            int runs = 0;

            // After 0.9 s the action has not run, after 1.1 s it has run once, and 2 s more do not
            // run it again.
            GameLogic.Instance.StartCoroutineWithDelay(() => runs++, 1f);
            StandInPlayer.Advance(0.9f);
            Assert.Equal(0, runs);
            StandInPlayer.Advance(0.2f);
            Assert.Equal(1, runs);
            StandInPlayer.Advance(2f);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void OrientationCheckPutsThePortraitBackOnItsLaterPasses()
        {
            Add<GameLogic>();
            StandInPlayer.Tick(0.1f);
            // The first pass sets portrait; a landscape set afterwards is put back to portrait by
            // a later pass within 0.6 s.
            GameLogic.MultiPassScreenOrientationCheck();
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);

            Screen.orientation = ScreenOrientation.LandscapeLeft;
            StandInPlayer.Advance(0.6f);
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        }

        [Fact]
        public void QuittingSavesThePlayerPrefs()
        {
            Add<GameLogic>();
            StandInPlayer.Tick(0.1f);
            PlayerPrefs.SetInt("picks", 12);

            // Quitting writes the prefs, and Reload reads them back from disk, so 12 shows that
            // the save happened.
            Application.Quit();
            PlayerPrefs.Reload();

            Assert.Equal(12, PlayerPrefs.GetInt("picks"));
        }
    
        [Fact]
        public void AValidBalanceFileIsTakenWholeAtTheStartAndAChangedOneIsNot()
        {
            // The built-in balance is kept so that it can be put back in the finally block.
            GameBalance builtIn = GameBalance.gameBalance;
            List<string> errors = new List<string>();
            // Any logged message containing "Error" is collected; a valid file must load without
            // one.
            Application.LogCallback capture = (text, stack, type) => { if (text.Contains("Error")) errors.Add(text); };
            Application.logMessageReceived += capture;
            try
            {
                GameBalance file = new GameBalance();
                file.PickaxeDef[Pickaxe.Wood].baseDamage = 25;
                file.EarlyOffset = 40;
                // The hash is computed after the edits, so the file matches its hash when written.
                file.SetHashAndVersion();
                string path = Path.Combine(GameData.StoragePath, "gb.json");
                File.WriteAllText(path, GameBalance.SerializeGameBalanceToString(file));
                // The file is written into storage before the start, which loads it: the wood
                // pick's damage becomes 25 and the first skill point costs EarlyScalar plus the
                // file's offset of 40.
                StartHost();
                Assert.Empty(errors);
                Assert.Equal(25d, Damage.CurrentDamage);
                Assert.Equal(file.EarlyScalar + 40, SkillController.Instance.NextSkillPointCost);

                // Changed by hand: the hash fails and the built-in balance stays.
                File.WriteAllText(path, File.ReadAllText(path).Replace("\"spEo\":40", "\"spEo\":41"));
                // The first start replaced the balance, so the built-in one is put back before
                // starting again; Assert.Same then shows the edited file was not taken.
                GameBalance.gameBalance = builtIn;
                Unload();
                StartHost();
                Assert.Same(builtIn, GameBalance.gameBalance);
                Assert.Equal(builtIn.EarlyScalar + builtIn.EarlyOffset, SkillController.Instance.NextSkillPointCost);
            }
            finally
            {
                Application.logMessageReceived -= capture;
                GameBalance.gameBalance = builtIn;
            }
        }

        [Fact]
        public void ThePrestigeCostIsSetAtTheStartAndFollowsThePicksPerSecond()
        {
            StartHost();
            // At the start the prestige cost is 86,400 (seconds in a day); after buying the first
            // PPS equipment it is rawPPS × 86,400.
            Assert.Equal(24 * 60 * 60d, PrestigeController.CurrentPrestigeCost);
            PPSItemManager.IncrementItem(Fentetix.ScriptableSingleton<PPSEquipmentManagerData>.Instance.ppsEquipmentDataCollection[0].ppsEquipments[0]);
            Assert.True(GameData.rawPPS > 1d);
            Assert.Equal(GameData.rawPPS * 24 * 60 * 60, PrestigeController.CurrentPrestigeCost);
        }

        [Fact]
        public void TheSkillPointPriceIsTheSameAfterARestart()
        {
            StartHost();
            // 1000 picks are enough for two skill points; the next price is noted before
            // restarting.
            GameData.currentPicks = 1000;
            Assert.True(SkillController.Instance.PurchaseSkillPoint());
            Assert.True(SkillController.Instance.PurchaseSkillPoint());
            double price = SkillController.Instance.NextSkillPointCost;
            // After the restart the two points and the same next price come back from the save.
            Restart();
            Assert.Equal(2, (int)GameData.skillPointsEarned);
            Assert.Equal(price, SkillController.Instance.NextSkillPointCost);
        }

        [Fact]
        public void ACoolingAbilityAndARunningSmeltGoOnAfterARestart()
        {
            StartHost();
            Ability potion = AbilityController.AbilityCollection[AbilityType.PPSBoostPotion];
            // The potion is unlocked, equipped in slot 0 and activated; ending the durations puts
            // it on cooldown.
            potion.UnlockAbility();
            Assert.True(AbilityController.EquipAbility(AbilityType.PPSBoostPotion, AbilityType.None, false));
            AbilityController.ActivateAbility(0, false);
            AbilityController.EndAbilityDurations();
            // 10 sand and 1 coal are given so the furnace can smelt one glass, which is still
            // running after 10 s.
            GameData.AddBlockToInventory(BlockIndex.Sand, 10);
            GameData.AddBlockToInventory(BlockIndex.Coal, 1);
            Assert.True(FurnaceController.Instance.StartCraft(BlockIndex.Glass, 1));
            StandInPlayer.Advance(10f);
            int coolDown = potion.CoolDown;
            Restart();

            // The ability is read again from slot 0 because the restart rebuilt the collection;
            // its state and cooldown match what was saved.
            potion = AbilityController.AbilitiesEquipped[0];
            Assert.Equal(Ability.AbilityState.OnCoolDown, potion.CurrentAbilityState);
            Assert.Equal(coolDown, potion.CoolDown);
            Assert.Equal(new[] { AbilityType.PPSBoostPotion }, AbilityController.lastAbilitiesSerialize());
            Assert.True(FurnaceController.FurnaceActive);
            // 21 s more finish the smelt, leaving one glass in the inventory and the furnace idle.
            StandInPlayer.Advance(21f);
            Assert.False(FurnaceController.FurnaceActive);
            Assert.Equal(1, (int)GameData.activeBlockInventory[(int)BlockIndex.Glass]);
        }

        [Fact]
        public void BrokenBlocksCountTowardsTheWallChestOnTheFirstStart()
        {
            StartHost();
            int broken = 0;
            BlockLevelManager.Instance.OnBlockBreak += block => broken++;
            // Taps go on until a block breaks, at most 100; the wall chest progress then counts
            // that one block.
            for (int i = 0; i < 100 && broken == 0; i++)
                Program.Tap();
            Assert.Equal(1, broken);
            Assert.Equal(1, ChestDiscoverController.instance.wallBrokenProgress);
        }

        [Fact]
        public void ANewGameRunsTheTutorialUntilThePickStoreChestAndASaveKeepsItDone()
        {
            StartHost();
            // A new game starts the first tutorial, and one tap with one frame ends it.
            Assert.True(FTETutorial_1.Current != null);
            Program.Tap();
            StandInPlayer.Tick(1f / 30f);
            Assert.True(FTETutorial_1.Current == null);

            // The tutorial's chest: its blocks bought at the pick store in the Plain at prestige 0.
            GameData.currentPicks = 1000;
            int blocks = PickSyncController.GetPickSinkBlocksForChest();
            Assert.Equal(GameBalance.gameBalance.tutBlocksRequiredForChest, blocks);
            // The daily button stays hidden until the tutorial's chest is opened.
            UISocialTab social = Object.FindObjectOfType<UISocialTab>();
            social.SetActiveState(true);
            Assert.False(social.DailyButton.activeSelf);
            // Every purchase before the chest leaves normal chests closed; after all of them one
            // pick sink chest is opened and the pick store's block count is back at 0.
            for (int i = 0; i < blocks; i++)
            {
                Assert.False(TutorialController.ShouldOpenNormalChests());
                Assert.True(PickSyncController.BuyBlock(BlockIndex.Dirt));
            }
            Assert.Equal(1, GameData.chestsOpened[(int)ChestSize.picksink]);
            Assert.Equal(0d, (double)PickSyncController.pickSyncBlocks);
            // The daily button now shows and opens the daily rewards screen, and the next chest
            // needs the normal pickSyncBlocksPerChest.
            social.SetActiveState(true);
            Assert.True(social.DailyButton.activeSelf);
            social.DailyAction();
            Assert.Equal(UIDailyRewards.PrefabScreenName, UIScreenManager.Instance.GetActiveScreenName());
            Assert.Equal((int)GameBalance.gameBalance.pickSyncBlocksPerChest, PickSyncController.GetPickSinkBlocksForChest());

            // The saved tutorial state keeps the tutorial done after the restart.
            Restart();
            Assert.True(TutorialController.ShouldOpenNormalChests());
            Assert.True(FTETutorial_1.Current == null);
        }

        [Fact]
        public void TheDailyRewardPaysOnceADayItsStreakGrowsOnConsecutiveDaysAndStartsOverAfterAMissedOne()
        {
            StartHost();
            // The pick store step is marked complete so the daily button can open the rewards
            // screen.
            TutorialController.MarkTutorialComplete(TutorialType.FTE6_pickstore);
            Object.FindObjectOfType<UISocialTab>().DailyAction();
            UIDailyRewards daily = UIScreenManager.Instance.GetActiveScreenComponent<UIDailyRewards>();
            Assert.True(daily.claimButton.activeSelf);
            int ironOpened = GameData.chestsOpened[(int)ChestSize.iron];

            // The first claim opens an iron chest; a second claim on the same day is refused,
            // hides the button and leaves the streak at 1.
            Assert.True(daily.ClaimReward());
            Assert.Equal(ironOpened + 1, GameData.chestsOpened[(int)ChestSize.iron]);
            Assert.False(daily.ClaimReward());
            Assert.False(daily.claimButton.activeSelf);
            Assert.Equal(1, GameData.daysRewardedStreak);

            // The next day (the last claim moved a day back): day 2 of the table gives 5 runic.
            GameData.lastDailyDayRewarded--;
            int runic = RunicDust.GetCount();
            Assert.True(daily.ClaimReward());
            Assert.Equal(runic + 5, RunicDust.GetCount());
            Assert.Equal(2, GameData.daysRewardedStreak);
            Assert.Equal(2, GameData.maxRewardStreak);

            // A day missed: the streak starts over, the longest is kept.
            GameData.lastDailyDayRewarded -= 2;
            Assert.True(daily.ClaimReward());
            Assert.Equal(ironOpened + 2, GameData.chestsOpened[(int)ChestSize.iron]);
            Assert.Equal(1, GameData.daysRewardedStreak);
            Assert.Equal(2, GameData.maxRewardStreak);
        }
}
}
