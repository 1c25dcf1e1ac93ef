/*
 * Scene-level tests of progression: buying and spending skill points, skill-tree resets,
 * hold-to-mine, prestige requirements and execution, biome selection, the tabbed player menu,
 * statistics, the prestige and quest tabs, the about screen, and the skill-point pip. The
 * constructor and the explicit Dispose put the static GameData, prestige and skill state into a
 * known state before and after each test. xUnit creates a new instance of the class for each test
 * and disposes it afterwards. Most tests start mining, open a tab through MenuTab, change GameData
 * directly, advance time with StandInPlayer and assert on the UI and on the controllers. Tests
 * that attach static event handlers, stat modifiers or seasonal-boss data remove them in finally
 * blocks.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ProgressionTests : SceneTest, IDisposable
    {
        /// <summary>
        /// Arrays are replaced with fresh, zeroed arrays of the same length. FullSkillRefresh then
        /// recomputes the stats from the zero levels, and BiomeCosts.ClearData plus
        /// UpdatePrestigeCost recompute the cost for level 0. The closing unqualified Dispose()
        /// cannot reach this explicit interface implementation, so it calls the Dispose inherited
        /// from the base class.
        /// </summary>
        void IDisposable.Dispose()
        {
            // The skill levels, their stats and the prestige level stay static: leave them as found.
            GameData.skillLevels = new ObscuredInt[GameData.skillLevels.Length];
            if (SkillController.Instance != null) SkillController.Instance.FullSkillRefresh();
            GameData.skillPointsEarned = 0;
            GameData.skillPointsPending = 0;
            PrestigeController.Level = 0;
            BiomeCosts.ClearData();
            PrestigeController.UpdatePrestigeCost();
            Dispose();
        }

        /// <summary>
        /// Every test starts with no picks, no skill points, no skill levels, only Plain unlocked,
        /// no gear, prestige level 0 and the wood pickaxe. The idle-income and pickaxe-power timers
        /// are stopped so they do not change values mid-test.
        /// </summary>
        public ProgressionTests()
        {
            GameData.currentPicks = 0;
            GameData.skillPointsEarned = 0;
            GameData.skillPointsPending = 0;
            GameData.skillLevels = new ObscuredInt[GameData.skillLevels.Length];
            GameData.biomesUnlocked = new ObscuredBool[GameData.biomesUnlocked.Length];
            GameData.biomesUnlocked[(int)Biomes.Plain] = true;
            GameData.ppsItemLevels.Clear();
            PrestigeController.Level = 0;
            PickaxeController.SwitchPickaxe(Pickaxe.Wood);
            foreach (string timer in new[] { "IdleIncome", "PickaxePower" }) TimerController.Stop(timer);
        }

        /// <summary>The host scene's player menu, opened on the tab of that type.</summary>
        internal static T MenuTab<T>() where T : UISubcanvas
        {
            UIScreenManager.Instance.Show("PlayerEquipMenu");
            UITabbedWindow menu = UIScreenManager.Instance.GetScreenComponent<UITabbedWindow>();
            menu.ShowTabIndex(Array.FindIndex(menu.tabChildren, t => t.GetComponent<T>() != null));
            return menu.GetComponentInChildren<T>();
        }

        [Fact]
        public void BuyingASkillPointSpendsItsCostAndWithoutPicksNothingThenItLevelsASkill()
        {
            StartMining();
            var tab = MenuTab<UISkillTab>();
            double cost = SkillController.Instance.NextSkillPointCost;
            // The unlock button starts hidden when there are no picks.
            Assert.False(tab.unlockButtonCG.gameObject.activeSelf);

            // Clicking without enough picks buys nothing.
            tab.UnlockSkillPointClick();
            Assert.Equal(0, (int)GameData.skillPointsPending);

            // With the cost plus 5 picks, the progress bar is full after one tick. Buying then
            // leaves exactly 5 picks, raises the next cost, and hides the button again because 5
            // no longer covers it.
            GameData.currentPicks = cost + 5;
            StandInPlayer.Tick(0.01f);
            Assert.Equal(1f, tab.SkillPointProgressBar.FillPercent);
            tab.UnlockSkillPointClick();
            Assert.Equal(1, (int)GameData.skillPointsPending);
            Assert.Equal(1, GameData.skillPointsEarned);
            Assert.Equal(5d, GameData.currentPicks, 6);
            Assert.True(SkillController.Instance.NextSkillPointCost > cost);
            Assert.Equal("1", tab.SkillPointCount.text);
            Assert.False(tab.unlockButtonCG.gameObject.activeSelf);

            // Clicking BlockAdder in the first tree spends the pending point, raises that skill to
            // level 1 and updates its level text.
            tab.trees[0].OnSkillClicked(Array.IndexOf(tab.trees[0].skills, SkillType.BlockAdder));
            Assert.Equal(1, (int)GameData.skillLevels[(int)SkillType.BlockAdder]);
            Assert.Equal(0, (int)GameData.skillPointsPending);
            Assert.Equal("1", tab.trees[0].levelTexts[Array.IndexOf(tab.trees[0].skills, SkillType.BlockAdder)].text);
        }

        [Fact]
        public void ResetWithNothingInvestedShowsTheFlybyEveryThirdPressElseOpensItsPopup()
        {
            StartMining();
            var tab = MenuTab<UISkillTab>();
            int shown = ResourceManager.PopupViewController.ShownCount;
            // With nothing invested, the first two presses show nothing. The third press raises
            // the popup controller's ShownCount by one.
            tab.ResetButtonClicked();
            tab.ResetButtonClicked();
            Assert.Equal(shown, ResourceManager.PopupViewController.ShownCount);
            tab.ResetButtonClicked();
            Assert.Equal(shown + 1, ResourceManager.PopupViewController.ShownCount);

            GameData.skillPointsPending = 1;
            Assert.True(SkillController.Instance.UpgradeSkill(SkillType.BlockAdder));
            // Once a point has been spent, the reset button opens SkillTreeResetPopup instead.
            // ResetSkillTree zeroes the skill and returns the point as pending.
            tab.ResetButtonClicked();
            Assert.Equal("SkillTreeResetPopup", UIScreenManager.Instance.GetActiveScreenName());
            SkillController.Instance.ResetSkillTree();
            Assert.Equal(0, (int)GameData.skillLevels[(int)SkillType.BlockAdder]);
            Assert.Equal(1, (int)GameData.skillPointsPending);
        }

        [Fact]
        public void HoldingTheTapAreaMinesOncePerAutoPickTimeWithTheSkill()
        {
            StartMining();
            int hits = 0;
            // Each touch-pick event adds one hit; all four arguments are ignored.
            Action<double, string, bool, double> count = (p, s, c, d) => hits++;
            GameData.TouchPickEvent += count;
            try
            {
                float interval = GameBalance.gameBalance.AutoPickTime;
                TapClickArea.Instance.OnTap();
                // Without TapAndHoldEnable, holding for three intervals mines only the single tap.
                StandInPlayer.Advance(interval * 3);
                Assert.Equal(1, hits);
                TapClickArea.Instance.OffTap();

                GameData.skillLevels[(int)SkillType.TapAndHoldEnable] = 1;
                hits = 0;
                TapClickArea.Instance.OnTap();
                StandInPlayer.Advance(interval * 3 + 0.2f);
                // The initial tap is subtracted, leaving the repeats. Over three intervals plus
                // 0.2 s these come to 2 or 3, depending on when the first repeat starts.
                int plain = hits - 1;
                Assert.InRange(plain, 2, 3);
                TapClickArea.Instance.OffTap();

                // A rate bonus of 50 on TapAndHoldRate must give more repeats in the same time. It
                // is removed in finally together with the event handler.
                StatController.UpdatePlayerStat(Stat.TapAndHoldRate, SkillType.ArtifactTrashDuping, 50);
                hits = 0;
                TapClickArea.Instance.OnTap();
                StandInPlayer.Advance(interval * 3 + 0.2f);
                TapClickArea.Instance.OffTap();
                Assert.True(hits - 1 > plain);
            }
            finally
            {
                GameData.TouchPickEvent -= count;
                StatController.RemoveStatModifier(Stat.TapAndHoldRate, SkillType.ArtifactTrashDuping);
            }
        }

        [Fact]
        public void PrestigeNeedsTheEndAndEndstoneThenResetsAndRaisesItsEvent()
        {
            StartMining();
            string term;
            // The requirements are reported in order: first the biome (TheEnd unlocked), then the
            // pickaxe (Endstone). The out term names the first one that is unmet.
            Assert.False(PrestigeController.CanPrestige(out term));
            Assert.Equal(PrestigeController.TermBiome, term);
            GameData.biomesUnlocked[(int)Biomes.TheEnd] = true;
            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            Assert.False(PrestigeController.CanPrestige(out term));
            Assert.Equal(PrestigeController.TermPickaxe, term);
            PickaxeController.UnlockPickaxe(Pickaxe.Endstone, true);
            Assert.True(PrestigeController.CanPrestige(out term));
            // Void is a prestige biome: before a first prestige it does not open.
            Assert.False(BiomeController.UnlockBiome(Biomes.Void));

            int raised = 0;
            Action onPrestige = () => raised++;
            PrestigeController.PrestigeEvent += onPrestige;
            try
            {
                // Picks and a gear level are set so the test can show that the prestige clears
                // both.
                GameData.currentPicks = 1e12;
                GameData.ppsItemLevels["x"] = 3;
                PrestigeController.ExecutePrestige();
            }
            finally
            {
                PrestigeController.PrestigeEvent -= onPrestige;
            }
            Assert.Equal(1, PrestigeController.Level);
            Assert.Equal(1, raised);
            Assert.Equal(0d, GameData.currentPicks);
            Assert.Empty(GameData.ppsItemLevels);
            // The prestige locks every biome except Plain and moves the player back to Plain.
            Assert.False(BiomeController.IsBiomeUnlocked(Biomes.Desert));
            Assert.True(BiomeController.IsBiomeUnlocked(Biomes.Plain));
            Assert.Equal(Biomes.Plain, BiomeController.CurrentBiome.biomeLocation);
            // After the first prestige the requirement moves on to the first prestige biome.
            Assert.Equal(Biomes.Void, BiomeController.GetPrestigeRequirement().biomeType);

            // The second: the biomes again up to The End, then Void, which the prestige level opens without blocks.
            for (Biomes biome = Biomes.Desert; biome <= Biomes.TheEnd; biome++) GameData.biomesUnlocked[(int)biome] = true;
            // At prestige level 1, Void can be unlocked but Sky cannot yet. After the second
            // prestige, the requirement moves on to Sky.
            Assert.False(BiomeController.UnlockBiome(Biomes.Sky));
            Assert.True(BiomeController.UnlockBiome(Biomes.Void));
            Assert.True(PrestigeController.CanPrestige(out term));
            PrestigeController.ExecutePrestige();
            Assert.Equal(2, PrestigeController.Level);
            Assert.Equal(Biomes.Sky, BiomeController.GetPrestigeRequirement().biomeType);
        }

        [Fact]
        public void FromPrestigeFiveAPrestigeBiomesFirstUnlockPassesOverGearNoLongerSold()
        {
            StartMining();
            PrestigeController.Level = 5;
            for (Biomes biome = Biomes.Desert; biome <= Biomes.TheEnd; biome++) GameData.biomesUnlocked[(int)biome] = true;
            // retiredHelmet stands for gear that is no longer sold. At level 5, Void's first
            // unlock is expected to add voidHelmet to the gear levels.
            GameData.ppsItemLevels["retiredHelmet"] = 4;

            Assert.True(BiomeController.UnlockBiome(Biomes.Void));
            Assert.True(GameData.ppsItemLevels.ContainsKey("voidHelmet"));
        }

        [Fact]
        public void BiomeSelectListsMainBiomesPrestigeOnesAfterAPrestigeAndSwitches()
        {
            StartMining();
            var screen = MenuTab<UIBiomeSelectScreen>();
            // Before any prestige, 13 main biome buttons are active and Void is not among them.
            int main = screen.buttons.Count(b => b.gameObject.activeSelf);
            Assert.Equal(13, main);
            Assert.DoesNotContain(screen.buttons.Where(b => b.gameObject.activeSelf), b => b.biomeIndex == Biomes.Void);

            // The screen is closed and reopened so it rebuilds its list for prestige level 1,
            // which adds one more button.
            screen.SetActiveState(false);
            PrestigeController.Level = 1;
            screen.SetActiveState(true);
            Assert.Equal(main + 1, screen.buttons.Count(b => b.gameObject.activeSelf));

            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            // Clicking Snow, which is still locked, leaves the player in Plain. Clicking Desert,
            // which is unlocked, switches to it.
            screen.buttons.First(b => b.biomeIndex == Biomes.Snow).OnClick();
            Assert.Equal(Biomes.Plain, BiomeController.CurrentBiome.biomeLocation);
            screen.buttons.First(b => b.biomeIndex == Biomes.Desert).OnClick();
            Assert.Equal(Biomes.Desert, BiomeController.CurrentBiome.biomeLocation);
        }

        [Fact]
        public void ThePlayerMenuShowsOnlyTheChosenTab()
        {
            StartMining();
            UIScreenManager.Instance.Show("PlayerEquipMenu");
            var window = UIScreenManager.Instance.GetScreenComponent<UITabbedWindow>();
            GameObject[] tabs = window.tabChildren;
            Func<int[]> shown = () => Enumerable.Range(0, tabs.Length).Where(i => tabs[i].activeSelf).ToArray();
            Assert.IsType<UIAbilityTab>(tabs[0].GetComponent<UISubcanvas>());
            // The menu opens on tab 0, which is the ability tab, and only one tab is shown at a
            // time.
            Assert.Equal(new[] { 0 }, shown());

            window.ShowTabIndex(2);
            Assert.Equal(new[] { 2 }, shown());
            // An index equal to the tab count is out of range and leaves tab 2 showing.
            window.ShowTabIndex(tabs.Length);
            Assert.Equal(new[] { 2 }, shown());
            // Swipes are measured from m_lastIndex, not from the visible tab. From the last index,
            // +1 goes nowhere, so tab 2 stays shown; -1 shows the second-to-last tab.
            window.m_lastIndex = tabs.Length - 1;
            window.HandleTouchSwipe(1);
            Assert.Equal(new[] { 2 }, shown());
            window.HandleTouchSwipe(-1);
            Assert.Equal(new[] { tabs.Length - 2 }, shown());
        }

        [Fact]
        public void StatisticsLinesShowCurrentValues()
        {
            StartMining();
            UIStatisticsTab tab = UnityEngine.Object.FindObjectOfType<UIStatisticsTab>();
            tab.SetActiveState(true);
            StatsLineView[] lines = tab.layout.GetComponentsInChildren<StatsLineView>(true);
            Func<string, string> value = title => lines.First(l => l.statLine.Title == title).valueText.text;
            Assert.Equal("0", value("Skill points earned"));
            // The last statistics line starts inactive.
            Assert.False(lines.Last().gameObject.activeSelf);

            GameData.skillPointsEarned = 4;
            double blocks = RecordsController.GetDoubleRecord(Record.LifetimeBlocks);
            // Adding 3 dirt blocks raises the lifetime record by 3. One tick refreshes the
            // displayed values.
            GameData.AddBlockToInventory(BlockIndex.Dirt, 3, true, 1, false);
            StandInPlayer.Tick(0.01f);
            Assert.Equal("4", value("Skill points earned"));
            Assert.Equal((blocks + 3).ToString("0"), value("Lifetime blocks"));
        }

        // Prestige, quest, about and pip screens
        /// <summary>The error sounds still playing (the clip is given a length so they last).</summary>
        static int ErrorSoundsPlaying()
        {
            // Counts the playing audio sources whose clip name ends in GenericError. A clip with a
            // length keeps its sources playing, so repeated errors add up.
            return UnityEngine.Object.FindObjectsOfType<AudioSource>().Count(a => a.isPlaying && a.clip != null && a.clip.name.EndsWith("GenericError"));
        }

        [Fact]
        public void PrestigeTabShowsTheReasonAndProgressThenConfirmedPrestigeRuns()
        {
            StartMining();
            var tab = MenuTab<UIPrestigeTab>();
            // With no biome requirement met, the tab shows the biome term and the unavailable
            // panel.
            Assert.Equal(PrestigeController.TermBiome, tab.ReqTextLoc.Term);
            Assert.True(tab.LowerUnavail.activeSelf);
            Assert.False(tab.LowerAvail.activeSelf);
            tab.SetActiveState(false);

            GameData.biomesUnlocked[(int)Biomes.TheEnd] = true;
            PickaxeController.UnlockPickaxe(Pickaxe.Endstone, true);
            double cost = PrestigeController.CurrentPrestigeCost;
            // Half the cost shows as "50%" and as a bar filled to 0.5.
            GameData.currentPicks = cost / 2;
            tab.SetActiveState(true);
            Assert.True(tab.LowerAvail.activeSelf);
            Assert.Equal(PrestigeController.CurrentPrestigeCostText, tab.PickCostText.text);
            Assert.Equal("50%", tab.PickCostPercent.text);
            Assert.Equal(0.5f, tab.PickCostBar.FillPercent, 3);

            int raised = 0;
            Action onPrestige = () => raised++;
            PrestigeController.PrestigeEvent += onPrestige;
            try
            {
                GameData.currentPicks = cost;
                StandInPlayer.Advance(0.2f);
                Assert.Equal(1f, tab.PickCostBar.FillPercent);
                // With the full cost available, the bar is full and the button overlay is
                // transparent.
                Assert.Equal(0f, tab.PrestigeButtonOverlay.alpha);
                GameData.ppsItemLevels["plainHelmet"] = 5;
                IdleDamageController.RecalcIdleDamage();
                Assert.True(IdleDamageController.currentIdleHitDamage > 0);
                tab.OnPrestigeClick();
                // The prestige click opens a confirmation popup, and OnOkay on it starts the
                // prestige. The click blocker is active during the pickaxe spin and is released
                // after PrestigeSpinDuration plus 2.5 s, when the level, the picks and the idle
                // damage have been reset.
                UIScreenManager.Instance.GetActiveScreenComponent<UISimplePopup>().OnOkay();
                StandInPlayer.Advance(0.6f);
                Assert.True(UIScreenManager.Instance.ClickBlockerActive());
                StandInPlayer.Advance(PickaxeScript.PrestigeSpinDuration + 2.5f);
                Assert.Equal(1, raised);
                Assert.Equal(1, PrestigeController.Level);
                Assert.Equal(0d, GameData.currentPicks);
                Assert.False(UIScreenManager.Instance.ClickBlockerActive());
                // The gear is reset, so the recalculated idle damage falls to nothing.
                Assert.Equal(0d, IdleDamageController.currentIdleHitDamage);
            }
            finally
            {
                PrestigeController.PrestigeEvent -= onPrestige;
            }
        }

        [Fact]
        public void PrestigeWithoutEnoughPicksSoundsTheErrorFourTimesThenShowsTheFlyby()
        {
            StartMining();
            GameData.biomesUnlocked[(int)Biomes.TheEnd] = true;
            PickaxeController.UnlockPickaxe(Pickaxe.Endstone, true);
            GameData.currentPicks = PrestigeController.CurrentPrestigeCost / 10;
            var tab = MenuTab<UIPrestigeTab>();
            // Making the clip 10 s long keeps each error sound playing long enough to be counted.
            // It is set back to 0 at the end.
            Resources.Load<AudioClip>("Audio/" + ResourceManager.AudioLabel.GenericError).length = 10f;
            int shown = ResourceManager.PopupViewController.ShownCount;
            for (int i = 1; i <= 4; i++)
            {
                // Each of the first four clicks without enough picks adds one more error sound.
                // The fifth click shows the flyby instead, so the count stays at 4 and the level
                // stays at 0.
                tab.OnPrestigeClick();
                Assert.Equal(i, ErrorSoundsPlaying());
            }
            Assert.Equal(shown, ResourceManager.PopupViewController.ShownCount);
            tab.OnPrestigeClick();
            Assert.Equal(shown + 1, ResourceManager.PopupViewController.ShownCount);
            Assert.Equal(4, ErrorSoundsPlaying());
            Assert.Equal(0, PrestigeController.Level);
            Resources.Load<AudioClip>("Audio/" + ResourceManager.AudioLabel.GenericError).length = 0f;
        }

        /// <summary>No seasonal boss, and the default tracking (chest and boss), as a new game has.</summary>
        static void ForgetTheSeasonalBossAndTracking()
        {
            // -1 is used as the end time for no season. The tracking list stands for chest, boss
            // and seasonal boss, in that order.
            GameData.lastSeasonalBossActive = false;
            GameData.lastSeasonalBossName = "";
            GameData.lastBossSeasonEndTime = -1;
            GameData.tempQuestTrackingList = new[] { true, true, false };
        }

        [Fact]
        public void QuestTrackingCountsUpToThreeKeepsOneAndIsSaved()
        {
            try
            {
                StartMining();
                // The second of mining lets the login read the boss season first, so the seasonal
                // values set next are not overwritten afterwards.
                StandInPlayer.Advance(1f); // the login has read the boss season
                GameData.lastSeasonalBossActive = true;
                GameData.lastSeasonalBossName = "Witch";
                GameData.lastBossSeasonEndTime = 1;
                UIQuestTab tab = UIQuestTab.Instance;
                tab.SetActiveState(true);
                Assert.True(tab.seasonalBossQuest.gameObject.activeSelf);

                // Seasonal tracking can be added while chest and boss are tracked, so up to three
                // quests can be tracked at once.
                tab.seasonalBossQuest.ToggleTracking();
                Assert.Equal(new[] { true, true, true }, GameData.tempQuestTrackingList);

                // After chest and boss are untracked, the seasonal quest is the only one left, so
                // the attempt to untrack it is refused and it stays tracked.
                tab.chestQuest.ToggleTracking();
                tab.bossQuest.ToggleTracking();
                // The last tracked quest stays tracked.
                tab.seasonalBossQuest.ToggleTracking();
                Assert.True(tab.seasonalBossQuest.currentlyTracked);
                Assert.Equal(new[] { false, false, true }, GameData.tempQuestTrackingList);
            }
            finally
            {
                ForgetTheSeasonalBossAndTracking();
            }
        }

        [Fact]
        public void QuestTabRestoresTrackingFromTheSaveAndHidesTheSeasonalRowOutOfSeason()
        {
            // The saved list has the seasonal quest tracked even though no season is active.
            GameData.tempQuestTrackingList = new[] { false, true, true };
            try
            {
                StartMining(); // the save's load restores the tracking
                UIQuestTab tab = UIQuestTab.Instance;
                Assert.False(tab.chestQuest.currentlyTracked);
                Assert.True(tab.bossQuest.currentlyTracked);
                Assert.False(tab.seasonalBossQuest.currentlyTracked);
                // Out of season, the seasonal row is hidden and its saved flag is cleared, giving
                // false, true, false.
                Assert.False(tab.seasonalBossQuest.gameObject.activeSelf);
                Assert.Equal(new[] { false, true, false }, GameData.tempQuestTrackingList);
            }
            finally
            {
                GameData.tempQuestTrackingList = new[] { true, true, false };
            }
        }

        [Fact]
        public void QuestRowsFollowTheWallAndBossProgressAndTheSeasonsTimeLeft()
        {
            Program.BuildScene();
            StandInPlayer.Tick(0.01f);
            // blocksForSummon is set to 0 so the first broken block shows as boss progress 1.
            BossControllerNew.blocksForSummon = 0;
            GameData.lastSeasonalBossActive = true;
            GameData.lastSeasonalBossName = "Witch";
            // The end time is 2 days, 1 hour and 30 seconds from server time. The display shows
            // days and hours only, so it reads "2d 1h".
            GameData.lastBossSeasonEndTime = PFServerTime.PFUnixTime + 2 * 86400 + 3600 + 30;
            try
            {
                UIQuestTab tab = UIQuestTab.Instance;
                tab.SetActiveState(true);
                int walls = ChestDiscoverController.instance.wallBrokenProgress;
                Assert.Equal(walls + "/" + GameBalance.gameBalance.chestDiscoveryBlockCounter, tab.chestQuest.progressText.text);

                Block block = BiomeController.CurrentBiome.currentBlock;
                // Tapping ceil(health / damage) times breaks exactly one block. That advances the
                // wall counter by one and the boss progress to 1 of BossBlockRequirement.
                for (int i = 0; i < Math.Ceiling(block.BlockBaseHealth / Damage.CurrentDamage); i++)
                    Program.Tap();
                StandInPlayer.Tick(0.01f);
                Assert.Equal(walls + 1 + "/" + GameBalance.gameBalance.chestDiscoveryBlockCounter, tab.chestQuest.progressText.text);
                Assert.Equal("1/" + GameBalance.gameBalance.BossBlockRequirement, tab.bossQuest.progressText.text);
                Assert.Equal(1f / GameBalance.gameBalance.BossBlockRequirement, tab.bossQuest.progressBar.FillPercent, 5);
                Assert.Equal("2d 1h", tab.seasonalBossQuest.seasonTimeText.text);
                Assert.Equal("Witch", tab.seasonalBossQuest.bossNameText.text);
            }
            finally
            {
                ForgetTheSeasonalBossAndTracking();
            }
        }

        [Fact]
        public void AboutScreenShowsVersionAndYearAndOpensItsLinkAndSupport()
        {
            StartMining();
            MenuTab<UISocialTab>().AboutAction();
            var about = UIScreenManager.Instance.GetActiveScreenComponent<UIAboutScreen>();
            // The expected year is the current UTC year, but never earlier than 2021.
            string year = Math.Max(2021, DateTime.UtcNow.Year).ToString();
            Assert.StartsWith("Version 5.11.09 (Build ", about.mainText.text);
            Assert.Contains(year, about.mainText.text);

            Application.OpenedUrls.Clear();
            // A click at (500, 500) opens nothing. A click at the origin opens the support URL,
            // and ContantUsAction opens it a second time.
            Input.SetMousePosition(new Vector3(500f, 500f, 0f));
            about.OnClick();
            Assert.Empty(Application.OpenedUrls);
            Input.SetMousePosition(Vector3.zero);
            about.OnClick();
            Assert.Equal(new[] { GameData.SupportURL() }, Application.OpenedUrls);
            about.ContantUsAction();
            Assert.Equal(2, Application.OpenedUrls.Count(u => u == GameData.SupportURL()));
        }

        [Fact]
        public void SkillPointPipShowsWhenAPointCanBeBoughtUnlessThePlayerMenuIsDisabled()
        {
            StartMining();
            var hud = UIHUDController.Instance;
            var pip = UnityEngine.Object.FindObjectOfType<SkillPointAvailablePip>();
            // The pip is checked on a timer, so each change is followed by 1.1 s before it is
            // asserted.
            StandInPlayer.Advance(1.1f);
            Assert.False(pip.targetGameobject.activeSelf);

            // Once the picks cover the next skill-point cost, the pip shows.
            GameData.currentPicks = SkillController.Instance.NextSkillPointCost;
            StandInPlayer.Advance(1.1f);
            Assert.True(pip.targetGameobject.activeSelf);

            // Disabling the Player menu hides the pip even though a point can still be bought. The
            // menu is re-enabled before the next case.
            hud.SetMenuDisabled(UIHUDController.MenuButtonDisabledState.Player, true);
            StandInPlayer.Advance(1.1f);
            Assert.False(pip.targetGameobject.activeSelf);
            hud.SetMenuDisabled(UIHUDController.MenuButtonDisabledState.Player, false);

            // With showForSkill off, the pip stays hidden even though a point can be bought.
            pip.showForSkill = false;
            StandInPlayer.Advance(1.1f);
            Assert.False(pip.targetGameobject.activeSelf);
        }
    }
}
