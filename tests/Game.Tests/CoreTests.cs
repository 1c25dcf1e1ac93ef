/*
 * Exercises the shared game systems in the scene that SceneTest provides. It covers spending
 * blocks and special currencies, the store discount on ItemCost, stat modifiers by origin,
 * luck-weighted random events, currency and record counters, repeating timers, the UI screen stack
 * and graphics-quality listeners. Much of this state is static. xUnit builds a new instance for
 * each test, so the constructor runs before every test and clears the block inventory and the
 * Source1 stat modifiers. Tests that depend on time or on Unity's end-of-frame destruction step
 * the frame loop through StandInPlayer before asserting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Game.Tests
{
    public class CoreTests : SceneTest
    {
        public CoreTests()
        {
            // Replaces the inventory with a fresh array of the same length, so every block count
            // starts at its default and counts left by an earlier test cannot carry over.
            GameData.activeBlockInventory = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[GameData.activeBlockInventory.Length];
            // Source1 is the origin these tests use for StoreDiscount and Luck, so its modifiers
            // are dropped to start from no bonus.
            StatController.RemoveAllStatModifiersForOrigin(StatAdderHelper.StatAdderHelperSources.Source1);
        }

        [Fact]
        public void SpendingBlocksTakesThemOnlyWhenThereAreEnough()
        {
            GameData.AddBlockToInventory(BlockIndex.Stone, 30);
            // Asking for 40 when only 30 Stone are held must fail without taking any. The next
            // spend of 25 succeeds and leaves 5.
            Assert.False(GameData.AttemptToSpendCurrency(new ItemCost(BlockIndex.Stone, 40), "test"));
            Assert.Equal(30, (int)GameData.activeBlockInventory[(int)BlockIndex.Stone]);
            Assert.True(GameData.AttemptToSpendCurrency(new ItemCost(BlockIndex.Stone, 25), "test"));
            Assert.Equal(5, (int)GameData.activeBlockInventory[(int)BlockIndex.Stone]);
        }

        [Fact]
        public void SpecialCurrenciesAreSpentFromTheirOwnCounts()
        {
            // Reads the Runic count before awarding, so the asserts below hold whatever count
            // earlier tests left behind.
            RunicDust.GetCountAndHash(out int runic, out _);
            RunicDust.Award(100, RunicDust.RunicRewardOrigins.SocialCTAs);
            EnderPearls.Award(10);
            ArtifactDust.Award(7);

            Assert.True(GameData.AttemptToSpendCurrency(new ItemCost(BlockIndex.Runic, 60), "test"));
            // After 60 of runic + 100 are spent, runic + 40 remain, so a request for one more than
            // that is refused.
            Assert.False(GameData.AttemptToSpendCurrency(new ItemCost(BlockIndex.Runic, runic + 41), "test"));
            Assert.Equal(runic + 40, RunicDust.GetCount());
            EnderPearls.GetCountAndHash(out int pearls, out _);
            // Spending exactly the pearls held succeeds, after which even a single pearl is
            // refused.
            Assert.True(GameData.AttemptToSpendCurrency(new ItemCost(BlockIndex.EnderPearl, pearls), "test"));
            Assert.False(GameData.AttemptToSpendCurrency(new ItemCost(BlockIndex.EnderPearl, 1), "test"));
            ArtifactDust.GetCountAndHash(out int dust, out _);
            // For dust, one over the held count fails and the exact count succeeds.
            Assert.False(GameData.AttemptToSpendCurrency(new ItemCost(BlockIndex.ArtifactDust, dust + 1), "test"));
            Assert.True(GameData.AttemptToSpendCurrency(new ItemCost(BlockIndex.ArtifactDust, dust), "test"));
            // Runic is counted by RunicDust rather than by its slot in the block inventory, which
            // stays 0 through all of this.
            Assert.Equal(0, (int)GameData.activeBlockInventory[(int)BlockIndex.Runic]);
        }

        [Fact]
        public void TheStoreDiscountLowersADiscountedCostAndFollowsTheStat()
        {
            // The third argument marks the cost as discounted. At 25% StoreDiscount it reads 150,
            // which is 200 less a quarter, while a plain cost stays 200. Removing the modifier
            // brings the first cost back to 200, so a discounted cost follows the stat after it is
            // made.
            var cost = new ItemCost(BlockIndex.Gold, 200, true);
            Assert.Equal(200, cost.cost);
            StatController.UpdatePlayerStat(Stat.StoreDiscount, StatAdderHelper.StatAdderHelperSources.Source1, 25f);
            Assert.Equal(150, cost.cost);
            Assert.Equal(200, new ItemCost(BlockIndex.Gold, 200).cost);
            StatController.RemoveStatModifier(Stat.StoreDiscount, StatAdderHelper.StatAdderHelperSources.Source1);
            Assert.Equal(200, cost.cost);

            // Discounted costs no one keeps are let go.
            int followers = DiscountFollowers();
            // Makes 100 discounted costs that nothing references. After a full collection and
            // finalizers, fewer than all 100 of them may still be counted among
            // StoreDiscountUpdated's handlers.
            ForgetDiscountedCosts(100);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.True(DiscountFollowers() < followers + 100);
            // Keeps the first cost reachable through the collection, so only the 100 unreferenced
            // costs can be collected.
            GC.KeepAlive(cost);
        }

        /// <summary>
        /// NoInlining keeps the new objects in this method's own frame, so the JIT cannot stretch
        /// their lifetime into the test method and keep them from GC.Collect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void ForgetDiscountedCosts(int count)
        {
            for (int i = 0; i < count; i++)
                new ItemCost(BlockIndex.Gold, 200, true);
        }

        /// <summary>
        /// Reads the private static StoreDiscountUpdated field by reflection and returns how many
        /// delegates it holds, or 0 when nothing is subscribed.
        /// </summary>
        static int DiscountFollowers()
        {
            var handlers = (Delegate)typeof(StatController).GetField("StoreDiscountUpdated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            return handlers == null ? 0 : handlers.GetInvocationList().Length;
        }

        [Fact]
        public void ItemCostHelperFiresSuccessWithTheCostOrFailure()
        {
            var helper = Add<ItemCostHelper>();
            helper.blockIndexCost = BlockIndex.Coal;
            helper.blockCost = 12;
            helper.ShouldAwardBlock = true;
            helper.blockIndexAward = BlockIndex.Diamond;
            helper.blockAwardAmount = 1;
            var paid = new List<int>();
            int failures = 0;
            helper.OnSuccessPurchase.AddListener(paid.Add);
            helper.OnFailAttemptPurchase.AddListener(() => failures++);

            // The first attempt has no Coal and fires only OnFailAttemptPurchase. After 20 Coal
            // are added, the second attempt pays 12, passes 12 to OnSuccessPurchase, leaves 8 and
            // awards one Diamond because ShouldAwardBlock is set.
            helper.OnButtonAttemptPurchase();
            GameData.AddBlockToInventory(BlockIndex.Coal, 20);
            helper.OnButtonAttemptPurchase();

            Assert.Equal(1, failures);
            Assert.Equal(new[] { 12 }, paid);
            Assert.Equal(8, (int)GameData.activeBlockInventory[(int)BlockIndex.Coal]);
            Assert.Equal(1, (int)GameData.activeBlockInventory[(int)BlockIndex.Diamond]);
        }

        [Fact]
        public void StatsSumTheirOriginsAndDropOneOriginsModifiers()
        {
            var helper = Add<StatAdderHelper>();
            helper.StatToUse = Stat.Luck;
            helper.StatValue = 2f;
            // ApplyStat adds 2 Luck under the helper's origin and Pickaxe.Chest adds 3, so
            // CalculatedStats holds the sum 5. Each removal then takes off only its own origin's
            // part.
            helper.ApplyStat();
            StatController.UpdatePlayerStat(Stat.Luck, Pickaxe.Chest, 3f);
            Assert.Equal(5f, StatController.CalculatedStats[Stat.Luck]);

            helper.RemoveStat();
            Assert.Equal(3f, StatController.CalculatedStats[Stat.Luck]);
            StatController.RemoveAllStatModifiersForOrigin(Pickaxe.Chest);
            Assert.Equal(0f, StatController.CalculatedStats[Stat.Luck]);
        }

        /// <summary>
        /// A second origin taken from an enum other than StatAdderHelperSources, used for Luck in
        /// the test above.
        /// </summary>
        enum Pickaxe { Chest }

        [Fact]
        public void LuckShiftsTheWeightedEventChoice()
        {
            var helper = Add<RandomEventHelper>();
            int plain = 0, lucky = 0;
            var plainEvent = new UnityEvent();
            plainEvent.AddListener(() => plain++);
            var luckyEvent = new UnityEvent();
            luckyEvent.AddListener(() => lucky++);
            helper.WeightedEvents.Add(new RandomEventHelper.WeightedEvent { EventInstance = plainEvent, BaseWeight = 10 });
            helper.WeightedEvents.Add(new RandomEventHelper.WeightedEvent { EventInstance = luckyEvent, LuckWeight = 10 });
            // Seeds the shared generator with 7, so the draws, and the counts asserted below,
            // repeat on every run.
            ResourceManager.rand = new System.Random(7);

            for (int i = 0; i < 50; i++) helper.StartWeightedEvent();
            // With no Luck, the entry that has only a LuckWeight is never drawn in 50 tries.
            Assert.Equal((50, 0), (plain, lucky));

            // With 9 Luck, at least 75 of the next 100 draws must go to the lucky entry.
            StatController.UpdatePlayerStat(Stat.Luck, StatAdderHelper.StatAdderHelperSources.Source1, 9f);
            for (int i = 0; i < 100; i++) helper.StartWeightedEvent();
            Assert.InRange(lucky, 75, 100);
        }

        [Fact]
        public void AwardingRunicRaisesCurrencyUpdatedAndRecordsCountUp()
        {
            int updates = 0;
            Action counted = () => updates++;
            // The handler is removed before asserting, so this static event keeps no test
            // delegate. It must have fired once for the single award of 25.
            RunicDust.CurrencyUpdated += counted;
            int before = RunicDust.GetCount();
            RunicDust.Award(25, RunicDust.RunicRewardOrigins.Offerwall);
            RunicDust.CurrencyUpdated -= counted;
            Assert.Equal((before + 25, 1), (RunicDust.GetCount(), updates));

            int wins = RecordsController.GetIntRecord(Record.MobCreepWins);
            RecordsController.IncrementRecord(Record.MobCreepWins);
            Assert.Equal(wins + 1, RecordsController.GetIntRecord(Record.MobCreepWins));
            double blocks = RecordsController.GetDoubleRecord(Record.LifetimeBlocks);
            // 4 Dirt with 3 as the last argument raise LifetimeBlocks by 12, four times three.
            GameData.AddBlockToInventory(BlockIndex.Dirt, 4, true, 3);
            Assert.Equal(blocks + 12, RecordsController.GetDoubleRecord(Record.LifetimeBlocks));
        }

        [Fact]
        public void ARepeatingTimerFiresOncePerIntervalUntilStopped()
        {
            Add<GameLogic>();
            int fired = 0;
            Action tick = () => fired++;
            // The counts fit a first firing at 1 s and then one every 2 s: none by 0.9 s, one by
            // 1.1 s and three by 5.1 s, at 1, 3 and 5.
            TimerController.AddStartTimer("test-timer", 1f, 2f, true, tick);

            StandInPlayer.Advance(0.9f);
            Assert.Equal(0, fired);
            StandInPlayer.Advance(0.2f);
            Assert.Equal(1, fired);
            StandInPlayer.Advance(4f);
            Assert.Equal(3, fired);
            // Once the timer is stopped and this callback unsubscribed, 5 more seconds add no
            // firings.
            TimerController.StopAndUnsubscribe("test-timer", tick);
            StandInPlayer.Advance(5f);
            Assert.Equal(3, fired);
        }

        [Fact]
        public void ScreensShowByNameAndGoBackToRoot()
        {
            var manager = Add<UIScreenManager>();
            var store = new GameObject("UIStoreScreen");
            store.transform.SetParent(manager.transform);
            store.SetActive(false);
            var changes = new List<string>();
            manager.OnScreenChange += (name, modal) => changes.Add(name);

            // Show keeps an earlier screen active beneath the new one, so the store stays shown
            // while NewsScreen is the active name.
            manager.Show("UIStoreScreen");
            manager.Show("NewsScreen");
            Assert.True(store.activeSelf);
            Assert.Equal("NewsScreen", manager.GetActiveScreenName());
            Assert.True(manager.HasActiveNonRootScreen());

            // BackToRoot hides the store and makes the root active. OnScreenChange reports each of
            // the three changes by name, the root as Main.
            manager.BackToRoot();
            Assert.False(store.activeSelf);
            Assert.Equal(UIScreenManager.RootScreenName, manager.GetActiveScreenName());
            Assert.Equal(new[] { "UIStoreScreen", "NewsScreen", "Main" }, changes);

            // Click blocking is kept per named source: registering prestige turns it on, and
            // unregistering the same name turns it off.
            manager.RegisterClickBlockSource("prestige");
            Assert.True(manager.ClickBlockerActive());
            manager.UnregisterClickBlockSource("prestige");
            Assert.False(manager.ClickBlockerActive());
        }

        [Fact]
        public void AStubScreenRemovesItselfFromTheScreens()
        {
            var manager = Add<UIScreenManager>();
            var popup = new GameObject("AchievePopup");
            popup.transform.SetParent(manager.transform);
            var stub = popup.AddComponent<UIScreenStub>();
            manager.Show("AchievePopup");

            // Unity destroys objects at the end of a frame, so a tick is needed before the popup
            // compares as false and the active screen is back at root.
            stub.HideDestroy();
            StandInPlayer.Tick(0.1f);

            Assert.False(popup);
            Assert.Equal(UIScreenManager.RootScreenName, manager.GetActiveScreenName());
        }

        [Fact]
        public void TheQualitySettingIsFollowedByItsListeners()
        {
            // The quality setting is static, so the test starts it at 2 and sets it back to 2 at
            // the end for later tests.
            GameData.gfxQualitySetting = 2;
            var helper = Add<QualityHelper>();
            helper.GameObjectInstance = new GameObject("effect");
            helper.qualityLevel = new List<QualityLevel> { QualityLevel.Simple };
            // A tick lets the helper apply the current setting, and at 2 its effect object is
            // shown.
            StandInPlayer.Tick(0.1f);
            Assert.True(helper.GameObjectInstance.activeSelf);

            int changes = 0;
            Action counted = () => changes++;
            GameData.QualityChange += counted;
            // Assigning the setting raises QualityChange once, and at 1 the helper hides its
            // object.
            GameData.gfxQualitySetting = 1;
            GameData.QualityChange -= counted;
            Assert.Equal(1, changes);
            Assert.False(helper.GameObjectInstance.activeSelf);

            var cube = new GameObject("cube");
            // The cube starts inactive so the component's start-up code runs at SetActive(true),
            // after which the cube is expected on layer 10.
            cube.SetActive(false);
            cube.AddComponent<SingleCubeExplosionScript>();
            cube.SetActive(true);
            Assert.Equal(10, cube.layer);
            GameData.gfxQualitySetting = 2;
        }
    }
}
