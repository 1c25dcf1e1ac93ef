/*
 * Drives the game's special-event logic through whole-scene tests. Event title data is stored in
 * PlayFab.StandIn as a serialized EventPayloadBundle, and the game is then started or its events
 * reloaded. The tests then read back EventController's active season, the buff controller's stats
 * and timer, team picks and prizes, badge cells and the bunny mob's egg popup. Simulated time
 * moves only through StandInPlayer.Advance, so each wait in a test is what lets a timer or a
 * server answer land. The static controllers keep their values between tests, so the constructor
 * first puts each one the tests read back to an empty state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Seasons from the server's event data, the buff season, team events and badges.</summary>
    public class EventTests : SceneTest
    {
        /// <summary>
        /// Runs before each test. Every value reset here is static game state an earlier test may
        /// have changed. The season tests count on starting with no season, no payload, no buff
        /// stat modifier and the BuffEventCheck timer stopped.
        /// </summary>
        public EventTests()
        {
            PlayFab.StandIn.Restart();
            GameData.playfabID = "";
            EventController.EventOverride = null;
            EventController.ACTIVE_SEASON = SpecialEvent.None;
            EventController.ActiveSeasonPayload = null;
            BuffEventController.currentBuffStatusEffect = null;
            StatController.RemoveAllStatModifiersForOrigin(StatAdderHelper.StatAdderHelperSources.BuffStat);
            TimerController.Stop("BuffEventCheck");
            InventoryController.UnclaimedItems.Clear();
            TeamManager.Instance = null;
            TeamManager.teamTrackSaveDataList.Clear();
            TeamManager.TeamSelectedSaveData = new TeamSaveData();
        }

        /// <summary>
        /// Converts a time to the Unix-time number that EventPayload's start and end fields hold.
        /// </summary>
        static long Unix(DateTime time)
        {
            return Fentetix.Common.ToUnixTime(time);
        }

        /// <summary>
        /// Serializes the given events as one EventPayloadBundle, the JSON form these tests store
        /// under EventController.EventsTitleDataKey.
        /// </summary>
        static string Events(params EventPayload[] events)
        {
            return JsonConvert.SerializeObject(new EventPayloadBundle { eventPayloadList = new List<EventPayload>(events) });
        }

        /// <summary>
        /// Builds one event running from start to end. Every event gets eventMonthYear 1224, which
        /// the name joins to form its unique ID, as in winter-1224. It requires app version 5.0
        /// unless another is given.
        /// </summary>
        static EventPayload Event(string name, DateTime start, DateTime end, string minVersion = "5.0")
        {
            return new EventPayload
            {
                eventName = name,
                eventMonthYear = 1224,
                eventStart = Unix(start),
                eventEnd = Unix(end),
                minAppVersion = new AppVersionRequirement { minAppVersion = minVersion }
            };
        }

        /// <summary>The game's start, run until its login (and the event data) answered.</summary>
        static void StartGame()
        {
            Add<GameLogic>();
            // The assertions after StartGame rely on this one simulated second for the login and
            // the title data read to finish.
            StandInPlayer.Advance(1f);
        }

        static void ReloadEvents()
        {
            // Asks for the event title data again. The 0.2 seconds after it let the answer arrive
            // and the season be recomputed before the test checks it.
            EventController.LoadServerEvents();
            StandInPlayer.Advance(0.2f);
        }

        [Fact]
        public void TheServersEventIsActiveInsideItsWindowOnly()
        {
            // Easter starts in three days, so it is not active yet. Winter runs from an hour ago
            // to an hour ahead, so it alone is active. The lowercase name still maps to
            // SpecialEvent.Winter, while the unique ID keeps the name as given.
            DateTime now = DateTime.UtcNow;
            PlayFab.StandIn.SetTitleData(EventController.EventsTitleDataKey, Events(
                Event("Easter", now.AddDays(3), now.AddDays(10)),
                Event("winter", now.AddHours(-1), now.AddHours(1))));
            int updates = 0;
            // Counts OnSpecialEventUpdate raises: one when winter is set, one more when it ends.
            // The handler is removed in finally because the event is static and would keep
            // counting in later tests.
            Action counted = () => updates++;
            EventController.OnSpecialEventUpdate += counted;
            try
            {
                StartGame();
                Assert.Equal(SpecialEvent.Winter, EventController.ACTIVE_SEASON);
                Assert.Equal("winter-1224", EventController.ActiveSeasonPayload.GetUniqueID());
                Assert.Equal(1, updates);

                // In the new data winter ended an hour ago, so the reload must clear both the
                // season and its payload.
                PlayFab.StandIn.SetTitleData(EventController.EventsTitleDataKey, Events(
                    Event("Winter", now.AddHours(-3), now.AddHours(-1))));
                ReloadEvents();
                Assert.Equal(SpecialEvent.None, EventController.ACTIVE_SEASON);
                Assert.Null(EventController.ActiveSeasonPayload);
                Assert.Equal(2, updates);
            }
            finally
            {
                EventController.OnSpecialEventUpdate -= counted;
            }
        }

        [Fact]
        public void AnEventForANewerAppVersionGivesNoSeason()
        {
            DateTime now = DateTime.UtcNow;
            // An event that needs version 99.0 is skipped even inside its window. A minimum of
            // 5.11 is met, as HelperTests also shows for 5.11.09 and 5.11.8.
            PlayFab.StandIn.SetTitleData(EventController.EventsTitleDataKey, Events(
                Event("Harvest", now.AddHours(-1), now.AddHours(1), "99.0")));
            StartGame();
            Assert.Equal(SpecialEvent.None, EventController.ACTIVE_SEASON);

            // The same event for this version runs.
            PlayFab.StandIn.SetTitleData(EventController.EventsTitleDataKey, Events(
                Event("Harvest", now.AddHours(-1), now.AddHours(1), "5.11")));
            ReloadEvents();
            Assert.Equal(SpecialEvent.Harvest, EventController.ACTIVE_SEASON);
        }

        [Fact]
        public void ABuffIsAppliedCountsDownAndIsRemovedWhenItExpires()
        {
            StartGame();
            // The season is set by hand instead of through title data, and the buff controller
            // accepts buffs with it.
            EventController.ACTIVE_SEASON = SpecialEvent.Buff;
            BuffEventController buffs = BuffEventController.instance;
            int updates = 0;
            // The handler is never removed; the count is read once, right after SetBuffEffect
            // raised it once.
            buffs.OnBuffStateUpdated += () => updates++;

            // Entry 0 of the shared data is expected to add 50 to OverallPPSPercent and to last
            // 1800 seconds.
            WeightedBuffStatusEffect pps = BuffEventControllerData.Instance.weightedStatusEffects[0];
            buffs.SetBuffEffect(pps);
            Assert.Equal(1, updates);
            Assert.Equal(50f, StatController.CalculatedStats[Stat.OverallPPSPercent]);
            Assert.Equal(1800, BuffEventController.currentBuffStatusEffect.remainingTimeToBeActive);

            // After ten simulated seconds, 1800 should have dropped to about 1790. The range
            // allows a second either way for where tick boundaries fall.
            StandInPlayer.Advance(10f);
            long left = BuffEventController.currentBuffStatusEffect.remainingTimeToBeActive;
            Assert.InRange(left, 1789, 1791);
            Assert.True(buffs.IsCurrentBuffStatusValid());

            // Cutting the remaining time to 2 lets expiry show within three seconds: the buff is
            // cleared and its 50 percent leaves the stat.
            BuffEventController.currentBuffStatusEffect.remainingTimeToBeActive = 2;
            StandInPlayer.Advance(3f);
            Assert.Null(BuffEventController.currentBuffStatusEffect);
            Assert.Equal(0f, StatController.CalculatedStats[Stat.OverallPPSPercent]);
            Assert.False(buffs.IsCurrentBuffStatusValid());
        }

        [Fact]
        public void TheBuffEndsWithItsSeasonAndAPlainAmountIsScaled()
        {
            StartGame();
            EventController.ACTIVE_SEASON = SpecialEvent.Buff;
            BuffEventController buffs = BuffEventController.instance;
            // Luck is a plain amount (not a percent): it is added as it is.
            buffs.SetBuffEffect(BuffEventControllerData.Instance.weightedStatusEffects[1]);
            Assert.Equal(10f, StatController.CalculatedStats[Stat.Luck]);

            // The season ends while the buff still has time left, yet within two seconds the buff
            // and its luck are removed.
            EventController.ACTIVE_SEASON = SpecialEvent.None;
            StandInPlayer.Advance(2f);
            Assert.Null(BuffEventController.currentBuffStatusEffect);
            Assert.Equal(0f, StatController.CalculatedStats[Stat.Luck]);
        }

        [Fact]
        public void GetRandomBuffDrawsByWeightAndNeverAZeroWeight()
        {
            // A fresh data object is used, not the shared instance, so only these three weights
            // count. The weights sum to 4, so about 3000 of 4000 draws should be TapAdder and 1000
            // BlockAdder. The 300 either way absorbs random spread, and weight 0 must never come
            // up.
            var data = new BuffEventControllerData();
            data.weightedStatusEffects.Add(new WeightedBuffStatusEffect { statToAffect = Stat.Luck, weight = 0 });
            data.weightedStatusEffects.Add(new WeightedBuffStatusEffect { statToAffect = Stat.TapAdder, weight = 3 });
            data.weightedStatusEffects.Add(new WeightedBuffStatusEffect { statToAffect = Stat.BlockAdder, weight = 1 });
            var counts = new Dictionary<Stat, int> { { Stat.Luck, 0 }, { Stat.TapAdder, 0 }, { Stat.BlockAdder, 0 } };
            for (int i = 0; i < 4000; i++)
                counts[data.GetRandomBuff(false).statToAffect]++;
            Assert.Equal(0, counts[Stat.Luck]);
            Assert.InRange(counts[Stat.TapAdder], 2700, 3300);
            Assert.InRange(counts[Stat.BlockAdder], 700, 1300);

            // With no entries there is nothing to draw, and null comes back.
            Assert.Null(new BuffEventControllerData().GetRandomBuff(false));
        }
    

        [Fact]
        public void SetTeamStoresThePickSendsTheStatisticAndAWinPaysOnce()
        {
            // Two past results: leaderboard version 0 won by team 2 and version 7 won by team 1.
            PlayFab.StandIn.SetTitleData("teamHistoryWinnings",
                "{\"resultSummary\":[{\"leaderboardVersion\":0,\"winningTeamId\":2},{\"leaderboardVersion\":7,\"winningTeamId\":1}]}");
            DateTime now = DateTime.UtcNow;
            // An event named TeamEliteEvent spanning now makes that the season. StartMining and
            // one second let it load and let TeamManager.Instance exist.
            PlayFab.StandIn.SetTitleData(EventController.EventsTitleDataKey, Events(Event("TeamEliteEvent", now.AddDays(-1), now.AddDays(1))));
            StartMining();
            StandInPlayer.Advance(1f);
            Assert.Equal(SpecialEvent.TeamEliteEvent, EventController.ACTIVE_SEASON);
            TeamManager teams = TeamManager.Instance;

            // The pick is stored at once, but the statistic is sent later. The test waits half a
            // second, then 0.2 seconds more for the read back to answer.
            teams.SetTeam(2);
            Assert.Equal(2, TeamManager.TeamSelectedSaveData.lastTeamSelected);
            StandInPlayer.Advance(0.5f);
            int stat = -1;
            PFUserData.GetStatistic(PFUserData.TeamStatName, v => stat = v);
            StandInPlayer.Advance(0.2f);
            Assert.Equal(2, stat);

            // The win of the season the pick was made in pays its prize once, and the record goes.
            Assert.Equal(1, InventoryController.UnclaimedItems["heartlargeprize_disdain"]);
            Assert.Empty(TeamManager.teamTrackSaveDataList);
            // Twenty-five more seconds must not pay the disdain prize a second time. Team 1's win
            // under version 7 gives no amour prize.
            StandInPlayer.Advance(25f);
            Assert.Equal(1, InventoryController.UnclaimedItems["heartlargeprize_disdain"]);
            Assert.False(InventoryController.UnclaimedItems.ContainsKey("heartlargeprize_amour"));

            TeamDefinition selected = null;
            // Team 2's definition carries the term TEAMS/DISDAIN, matching the prize paid above.
            teams.GetSelectedTeam(t => selected = t);
            Assert.Equal("TEAMS/DISDAIN", selected.term);
        }

        [Fact]
        public void TheTeamLeaderboardRanksTeamsAndThePlayerFromStoredStatistics()
        {
            StartMining();
            StandInPlayer.Advance(1f);
            // The player is set to have picked team 3 just now.
            TeamManager.TeamSelectedSaveData = new TeamSaveData { lastTeamSelected = 3, lastTeamSelectedUTCTicks = DateTime.UtcNow.Ticks };
            // The team contributions 30, 10 and 60 sum to 100, so the bars should fill to 0.3, 0.1
            // and 0.6. The player's own 20 belongs to the player's row.
            PlayFab.StandIn.SetStatistic("TEAMAMOUR", "teamContributions", 30);
            PlayFab.StandIn.SetStatistic("TEAMDISDAIN", "teamContributions", 10);
            PlayFab.StandIn.SetStatistic("TEAMZEAL", "teamContributions", 60);
            PlayFab.StandIn.SetStatistic(GameData.playfabID, "teamContributions", 20);

            UIScreenManager.Instance.Show(UIHeartEventScreen.PrefabScreenName);
            StandInPlayer.Advance(0.5f);

            var helper = UIScreenManager.Instance.GetScreenComponent<LeaderboardHelper>();
            // Bars are keyed by TeamID; the fills show that team 1 is AMOUR, 2 DISDAIN and 3 ZEAL.
            // Holder 0 holds the team bars, holder 1 the player's row.
            var bars = helper.LeaderboardHolders[0].TeamProgressBars.ToDictionary(b => b.TeamID);
            var mine = helper.LeaderboardHolders[1];
            Assert.Equal("3", mine.RankText.text);
            Assert.Equal("20", mine.ValueText.text);
            Assert.Equal(0.6f, bars[3].FillImage.fillAmount, 3);
            Assert.Equal(0.3f, bars[1].FillImage.fillAmount, 3);
            Assert.Equal(0.1f, bars[2].FillImage.fillAmount, 3);
            // Bars are ordered by contribution, largest first: team 3 with 60 is sibling 0 and
            // team 2 with 10 is sibling 2. Only the leader shows its star.
            Assert.Equal(0, bars[3].transform.GetSiblingIndex());
            Assert.Equal(2, bars[2].transform.GetSiblingIndex());
            Assert.True(bars[3].TeamStar.gameObject.activeSelf);
            Assert.False(bars[1].TeamStar.gameObject.activeSelf);
        }

        [Fact]
        public void ABadgeCellShowsItsLevelsIconHidesLevelZeroAndFillsTheBadgeInfoPopup()
        {
            StartMining();
            // The cell is built by hand, with its icon, hider and quantity text attached before
            // SetData uses them.
            var cell = Add<SeasonalBadgeScrollItem>();
            cell.icon = Part<UnityEngine.UI.Image>(cell);
            cell.iconHider = Part<UnityEngine.UI.Image>(cell);
            cell.quantityText = Part<TMPro.TextMeshProUGUI>(cell);

            // Level 2 picks sprite Winter2, keeps the hider off and shows quantity 3 as x3.
            // Clicking opens the info popup with the same sprite, the event's term and the level
            // as text.
            cell.SetData(new UISeasonalBadgeStackWidget { specialEvent = SpecialEvent.Winter, level = 2, quantity = 3 });
            Assert.Equal("Winter2", cell.icon.sprite.name);
            Assert.False(cell.iconHider.enabled);
            Assert.Equal("x3", cell.quantityText.text);
            cell.OnClick();
            var info = UIScreenManager.Instance.GetActiveScreenComponent<UISeasonalBadgeInfoPopup>();
            Assert.Equal(new object[] { "Winter2", "EVENTS/Winter", "2" }, new object[] { info.icon.sprite.name, info.eventName.Term, info.levelText.text });

            // A level past the last shows the top icon; level 0 is hidden; one badge shows no count.
            cell.SetData(new UISeasonalBadgeStackWidget { specialEvent = SpecialEvent.Winter, level = 9, quantity = 1 });
            Assert.Equal("Winter3", cell.icon.sprite.name);
            Assert.Equal("", cell.quantityText.text);
            cell.SetData(new UISeasonalBadgeStackWidget { specialEvent = SpecialEvent.Winter, level = 0, quantity = 1 });
            Assert.True(cell.iconHider.enabled);
        }

        [Fact]
        public void TheEasterBunnyTappedDownShowsTheEggPopupAndNoMobComesUntilItIsClosed()
        {
            ResourceManager.PopupViewController = new PopupViewController(); // no flyby popup left from an earlier test
            StartMining();
            // The bunny gets a second to come in before the taps.
            MobControllerNew.SummonMob(MobType.CreepBunny);
            StandInPlayer.Advance(1f);
            // Two waves of three taps, the second once it has come in.
            for (int i = 0; i < 6; i++)
            {
                // Taps at i 0 to 2 are the first wave. The 1.2 second wait after the third lets
                // the bunny return for taps 3 to 5, and the other taps are 0.2 seconds apart.
                Program.TapOn(nameof(MobGameObject));
                StandInPlayer.Advance(i == 2 ? 1.2f : 0.2f);
            }
            Assert.Equal(UIFestiveEggPopup.PrefabScreenName, UIScreenManager.Instance.GetActiveScreenName());

            // While the egg popup is open, a summoned creep does not appear. After RemoveSelf the
            // same summon succeeds.
            MobControllerNew.SummonMob(MobType.Creep);
            StandInPlayer.Advance(1f);
            Assert.False(MobControllerNew.IsMobActive());
            UIScreenManager.Instance.GetActiveScreenComponent<UIFestiveEggPopup>().RemoveSelf();
            MobControllerNew.SummonMob(MobType.Creep);
            StandInPlayer.Advance(1f);
            Assert.True(MobControllerNew.IsMobActive());
        }
    }
}
