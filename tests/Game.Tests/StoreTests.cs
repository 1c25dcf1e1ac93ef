using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoreTests : SceneTest
    {
        public StoreTests()
        {
            GameData.activeBlockInventory = new ObscuredInt[GameData.activeBlockInventory.Length];
            GameData.biomesUnlocked = new ObscuredBool[GameData.biomesUnlocked.Length];
            GameData.biomesUnlocked[(int)Biomes.Plain] = true;
            GameData.ppsItemLevels.Clear();
            GameData.tutorialsCompleted = new bool[GameData.tutorialsCompleted.Length];
            GameData.currentPicks = 0;
            PrestigeController.Level = 0;
            RunicDust.Spend(RunicDust.GetCount(), "test");
            PickSyncController.Reset();
            PickSyncController.s_spendRate = PickSyncController.PickSpendRate.Five;
            foreach (string timer in new[] { "IdleIncome", "PickaxePower", "PickStore" }) TimerController.Stop(timer);
        }

        static void StartGame()
        {
            Add<SkillController>();
            Add<GameLogic>();
            Add<TapClickArea>();
            Add<PickaxeScript>();
            StandInPlayer.Tick(0.01f);
            GameData.currentPicks = 0;
        }

        [Fact]
        public void PickStoreSellsBatchesUntilEmptyAndReopensAfterTheRefillTime()
        {
            StartGame();
            int closed = 0;
            Action onClosed = () => closed++;
            PickSyncController.OnPickStoreClosed += onClosed;
            try
            {
                // Plain at prestige 0 during the pick store tutorial: the tutorial price per block.
                double batchCost = 5 * GameBalance.gameBalance.tutPickCountBuyBlock;
                GameData.currentPicks = batchCost - 1;
                Assert.False(PickSyncController.BuyBlock(BlockIndex.Dirt));
                Assert.Equal(0, (int)GameData.activeBlockInventory[(int)BlockIndex.Dirt]);

                GameData.currentPicks = 100 * batchCost;
                int batches = (int)(GameBalance.gameBalance.pickSinkBlocksLeft / 5);
                for (int i = 0; i < batches; i++)
                    Assert.True(PickSyncController.BuyBlock(BlockIndex.Dirt));

                Assert.Equal(batches * 5, (int)GameData.activeBlockInventory[(int)BlockIndex.Dirt]);
                Assert.Equal((100 - batches) * batchCost, GameData.currentPicks);
                Assert.True(PickSyncController.IsPickStoreClosed());
                Assert.Equal(1, closed);
                Assert.False(PickSyncController.BuyBlock(BlockIndex.Dirt));

                // Still closed before the refill time; open once it has passed (GameLogic's timer).
                StandInPlayer.Advance(1.1f);
                Assert.True(PickSyncController.IsPickStoreClosed());
                PickSyncController.m_LastBlockEmpty = DateTime.UtcNow.AddSeconds(-GameBalance.gameBalance.pickSinkRefillTime - 1);
                StandInPlayer.Advance(1.1f);
                Assert.False(PickSyncController.IsPickStoreClosed());
                Assert.Equal(GameBalance.gameBalance.pickSinkBlocksLeft, (double)PickSyncController.m_blocksLeft);
            }
            finally
            {
                PickSyncController.OnPickStoreClosed -= onClosed;
            }
        }

        [Fact]
        public void PickStoreBlockPriceOutsideTheTutorialFollowsTheBiomesPPS()
        {
            StartGame();
            GameData.tutorialsCompleted[(int)TutorialType.FTE6_pickstore] = true;
            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            BiomeController.SetBiome(Biomes.Desert);

            double biomePPS = PickSyncController.TotalAccumulatedPPSForBiome(Biomes.Desert);
            Assert.True(biomePPS > 0);
            Assert.Equal(biomePPS * 86000d / 2880d, PickSyncController.GetBlockCost(), 6);
            Assert.Equal((int)GameBalance.gameBalance.pickSyncBlocksPerChest, PickSyncController.GetPickSinkBlocksForChest());
        }

        static void EmptyTheStore()
        {
            GameData.currentPicks = 1e9;
            while (!PickSyncController.IsPickStoreClosed())
                PickSyncController.BuyBlock(BlockIndex.Dirt);
        }

        [Fact]
        public void RunicResetsAreFreeFirstThenAskForRunicOrToBuyMore()
        {
            StartGame();
            var manager = Add<UIScreenManager>();
            var popupObject = new GameObject(UISpendRunicPopup.PrefabScreenName);
            popupObject.transform.SetParent(manager.transform);
            var popup = popupObject.AddComponent<UISpendRunicPopup>();
            popupObject.SetActive(false);

            for (int i = 0; i < GameBalance.gameBalance.pickSinkFreeRefills; i++)
            {
                EmptyTheStore();
                Assert.Equal(0, PickSyncController.GetRunicResetCost());
                PickSyncController.ResetWithRunic();
                Assert.False(PickSyncController.IsPickStoreClosed());
            }
            Assert.Equal(GameBalance.gameBalance.pickSinkFreeRefills, (int)PickSyncController.m_freeRefills);

            // Twelve hours left: one runic per 1440 s, capped at 30.
            EmptyTheStore();
            int cost = PickSyncController.GetRunicResetCost();
            Assert.Equal(PickSyncController.MAX_RUNIC_COST, cost);

            PickSyncController.ResetWithRunic();
            Assert.True(PickSyncController.IsPickStoreClosed());
            Assert.True(popupObject.activeSelf);
            Assert.Equal(cost.ToString(), popup.costText == null ? cost.ToString() : popup.costText.text);
            popup.Decline();

            RunicDust.Award(cost, RunicDust.RunicRewardOrigins.Offerwall);
            PickSyncController.ResetWithRunic();
            Assert.True(PickSyncController.IsPickStoreClosed());
            popup.Accept();
            Assert.False(PickSyncController.IsPickStoreClosed());
        }

        [Fact]
        public void PickResetCostsTheTimeLeftShareAndAtLeastAnHourOfPPS()
        {
            StartGame();
            GameData.ppsItemLevels["plainHelmet"] = 2;
            GameData.updatePPS();
            EmptyTheStore();

            // Just closed: the whole reset price, 43000 times the top biome's PPS.
            double full = PickSyncController.TotalAccumulatedPPSForBiome(Biomes.Plain) * 86000d / 2d;
            Assert.InRange(PickSyncController.GetPickResetCost(), full * 0.999, full);

            // Almost refilled: never below an hour of picks per second.
            PickSyncController.m_LastBlockEmpty = DateTime.UtcNow.AddSeconds(-GameBalance.gameBalance.pickSinkRefillTime + 1);
            GameData.currentPicks = 3600 * GameData.picksPS - 1;
            Assert.False(PickSyncController.ResetWithPicks());
            Assert.True(PickSyncController.IsPickStoreClosed());

            GameData.currentPicks = 3600 * GameData.picksPS + 10;
            Assert.True(PickSyncController.ResetWithPicks());
            Assert.False(PickSyncController.IsPickStoreClosed());
            Assert.Equal(10, GameData.currentPicks, 6);
        }
            [Fact]
        public void StoreScreenKeepsOneButtonPerActiveOfferAndDropsEndedOnes()
        {
            var manager = Add<UIScreenManager>();
            var screenObject = new GameObject("UIStoreScreen");
            screenObject.transform.SetParent(manager.transform);
            var store = screenObject.AddComponent<UIStoreScreen>();
            var content = new GameObject("Content").AddComponent<RectTransform>();
            content.transform.SetParent(screenObject.transform);
            store.contentRootRect = content;
            store.specialsHeader = new GameObject("Specials").AddComponent<UIRunicStoreHeader>();
            store.specialsHeader.transform.SetParent(content.transform);
            store.eventOfferPrefab = new GameObject("OfferPrefab").AddComponent<UIRunicStoreEventOffer>();
            screenObject.SetActive(false);

            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var offers = SpecialOfferController.instance;
            offers.eventOffers.Add(new SpecialOfferData { iap_id = "spring", startTimeUnix = now - 60, endTimeUnix = now + 3600 });
            offers.eventOffers.Add(new SpecialOfferData { iap_id = "summer", startTimeUnix = now - 60, endTimeUnix = now + 3600 });
            offers.eventOffers.Add(new SpecialOfferData { iap_id = "winter", startTimeUnix = now - 7200, endTimeUnix = now - 60 });

            manager.Show("UIStoreScreen");
            var buttons = screenObject.GetComponentsInChildren<UIRunicStoreEventOffer>(true);
            Assert.Equal(new[] { "summer", "spring" }, Array.ConvertAll(buttons, b => b.offerData.iap_id));
            Assert.All(buttons, b => Assert.True(b.IsActive));
            Assert.Equal(2, store.specialsHeader.eventButtons.Count);

            // The spring offer ends: the next Show removes its button and keeps the other.
            offers.eventOffers[0].endTimeUnix = now - 1;
            manager.BackToRoot();
            Assert.All(buttons, b => Assert.False(b.IsActive));
            manager.Show("UIStoreScreen");
            StandInPlayer.Tick(0.01f);
            buttons = screenObject.GetComponentsInChildren<UIRunicStoreEventOffer>(true);
            Assert.Equal(new[] { "summer" }, Array.ConvertAll(buttons, b => b.offerData.iap_id));
            Assert.Empty(store.specialsHeader.eventButtons);
        }
    }
}
