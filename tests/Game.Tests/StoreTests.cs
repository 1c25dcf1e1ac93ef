/*
 * Drives the in-game store through its public controllers and checks the results. It covers the
 * pick store, which sells block batches and closes when empty, and its free, runic and pick-paid
 * resets. It also covers the server's special offers on the store screen, chest purchases, gear
 * store rows and seasonal treasures, power-up rows, the store pip and the collection counts. The
 * constructor wipes the shared static game state before each test, since xUnit builds a new
 * instance per test. Tests that change further static state restore it in finally blocks, and time
 * moves only through StandInPlayer.Advance and Tick.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Derives from SceneTest, whose StartMining, Add and Part helpers the tests below call.
    /// </summary>
    public class StoreTests : SceneTest
    {
        /// <summary>
        /// Each array is replaced by a fresh one of the same length, so every block count, biome
        /// item and tutorial flag starts at zero or false while indexing by enum stays valid. Only
        /// Plain is left unlocked.
        /// </summary>
        public StoreTests()
        {
            GameData.activeBlockInventory = new ObscuredInt[GameData.activeBlockInventory.Length];
            GameData.biomesUnlocked = new ObscuredBool[GameData.biomesUnlocked.Length];
            GameData.biomesUnlocked[(int)Biomes.Plain] = true;
            GameData.ppsItemLevels.Clear();
            GameData.biomeItems = new ObscuredInt[GameData.biomeItems.Length];
            GameData.GearStoreItemList.Clear();
            GameData.tutorialsCompleted = new bool[GameData.tutorialsCompleted.Length];
            GameData.currentPicks = 0;
            PrestigeController.Level = 0;
            // Spends the whole current balance so runic starts at zero; later asserts such as an
            // exact count of 0 or 50 depend on this.
            RunicDust.Spend(RunicDust.GetCount(), "test");
            PickSyncController.Reset();
            // With the spend rate at Five, one BuyBlock call buys five blocks, which is why the
            // tests multiply prices and divide stock by 5.
            PickSyncController.s_spendRate = PickSyncController.PickSpendRate.Five;
            // Stops these named timers so none left running from an earlier test changes picks or
            // the store during this one.
            foreach (string timer in new[] { "IdleIncome", "PickaxePower", "PickStore" }) TimerController.Stop(timer);
            // Cleared so no mythical machine level carries over; the machine test clears it again
            // in its finally.
            MythicalBlockController.MythicalItemDefinitions = null;
        }

        /// <summary>
        /// Starts mining, then zeroes picks so any picks granted at start do not disturb the exact
        /// pick balances the tests assert.
        /// </summary>
        static void StartGame()
        {
            StartMining();
            GameData.currentPicks = 0;
        }

        [Fact]
        public void PickStoreSellsBatchesUntilEmptyAndReopensAfterTheRefillTime()
        {
            StartGame();
            int closed = 0;
            Action onClosed = () => closed++;
            // The event is static, so the counter is unsubscribed in finally; otherwise it would
            // keep counting in later tests.
            PickSyncController.OnPickStoreClosed += onClosed;
            try
            {
                // Plain at prestige 0: the tutorial price per block (the tutorial done: no chest within the stock).
                TutorialController.MarkTutorialComplete(TutorialType.FTE6_pickstore);
                // One batch is five blocks at the tutorial per-block price; if
                // tutPickCountBuyBlock were 2, a batch would cost 10 picks.
                double batchCost = 5 * GameBalance.gameBalance.tutPickCountBuyBlock;
                // One pick short of a batch, so BuyBlock must refuse and add no Dirt at all.
                GameData.currentPicks = batchCost - 1;
                Assert.False(PickSyncController.BuyBlock(BlockIndex.Dirt));
                Assert.Equal(0, (int)GameData.activeBlockInventory[(int)BlockIndex.Dirt]);

                // Enough for 100 batches, far more than the stock holds, so only the stock limits
                // the loop below.
                GameData.currentPicks = 100 * batchCost;
                // Integer division gives the number of whole batches in stock; for example 50
                // blocks left gives 10 batches.
                int batches = (int)(GameBalance.gameBalance.pickSinkBlocksLeft / 5);
                for (int i = 0; i < batches; i++)
                    Assert.True(PickSyncController.BuyBlock(BlockIndex.Dirt));

                Assert.Equal(batches * 5, (int)GameData.activeBlockInventory[(int)BlockIndex.Dirt]);
                // Every batch cost exactly batchCost, so the price stayed fixed while the stock
                // ran down.
                Assert.Equal((100 - batches) * batchCost, GameData.currentPicks);
                Assert.True(PickSyncController.IsPickStoreClosed());
                // The closed event fires exactly once, on the purchase that emptied the stock.
                Assert.Equal(1, closed);
                Assert.False(PickSyncController.BuyBlock(BlockIndex.Dirt));

                // Still closed before the refill time; open once it has passed (GameLogic's timer).
                StandInPlayer.Advance(1.1f);
                Assert.True(PickSyncController.IsPickStoreClosed());
                // Backdates the moment the store emptied by the refill time plus one second, so
                // the next timer check finds it due.
                PickSyncController.m_LastBlockEmpty = DateTime.UtcNow.AddSeconds(-GameBalance.gameBalance.pickSinkRefillTime - 1);
                StandInPlayer.Advance(1.1f);
                Assert.False(PickSyncController.IsPickStoreClosed());
                // Reopening restores the full stock from the balance.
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
            // Marks the tutorial done through the array directly, which is enough for the price to
            // leave the tutorial rate.
            GameData.tutorialsCompleted[(int)TutorialType.FTE6_pickstore] = true;
            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            BiomeController.SetBiome(Biomes.Desert);

            double biomePPS = PickSyncController.TotalAccumulatedPPSForBiome(Biomes.Desert);
            Assert.True(biomePPS > 0);
            // The non-tutorial per-block price is the biome's accumulated PPS scaled by
            // 86000/2880, compared to six decimal places.
            Assert.Equal(biomePPS * 86000d / 2880d, PickSyncController.GetBlockCost(), 6);
            Assert.Equal((int)GameBalance.gameBalance.pickSyncBlocksPerChest, PickSyncController.GetPickSinkBlocksForChest());

            // A level of the biome's gear raises the price in the same session.
            double price = PickSyncController.GetBlockCost();
            // Levelling a Desert item raises the price at once, so GetBlockCost reads the current
            // PPS rather than a stored value.
            PPSItemManager.IncrementItem("desertHelmet");
            Assert.True(PickSyncController.GetBlockCost() > price);
        }

        /// <summary>
        /// Funds far beyond any batch price and buys Dirt batches until the store reports closed,
        /// leaving it just emptied.
        /// </summary>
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
            var manager = UIScreenManager.Instance;

            // Each free refill is priced at 0 and reopens the store straight away.
            for (int i = 0; i < GameBalance.gameBalance.pickSinkFreeRefills; i++)
            {
                EmptyTheStore();
                Assert.Equal(0, PickSyncController.GetRunicResetCost());
                PickSyncController.ResetWithRunic();
                Assert.False(PickSyncController.IsPickStoreClosed());
            }
            // The counter ends equal to the number of free refills used.
            Assert.Equal(GameBalance.gameBalance.pickSinkFreeRefills, (int)PickSyncController.m_freeRefills);

            // Twelve hours left: one runic per 1440 s, capped at 30.
            EmptyTheStore();
            int cost = PickSyncController.GetRunicResetCost();
            // Right after closing, with the whole wait ahead, the cost hits the cap.
            Assert.Equal(PickSyncController.MAX_RUNIC_COST, cost);

            // The constructor left runic at zero, so the reset cannot pay; it keeps the store
            // closed and opens the spend popup showing the cost.
            PickSyncController.ResetWithRunic();
            Assert.True(PickSyncController.IsPickStoreClosed());
            var popup = manager.GetActiveScreenComponent<UISpendRunicPopup>();
            Assert.Equal(cost.ToString(), popup.costText.text);
            // Declining spends nothing and leaves the store closed.
            popup.Decline();

            // Awards exactly the cost. The second reset still only opens the popup, and the store
            // reopens only after Accept.
            RunicDust.Award(cost, RunicDust.RunicRewardOrigins.Offerwall);
            PickSyncController.ResetWithRunic();
            Assert.True(PickSyncController.IsPickStoreClosed());
            popup = manager.GetActiveScreenComponent<UISpendRunicPopup>();
            popup.Accept();
            Assert.False(PickSyncController.IsPickStoreClosed());
        }

        [Fact]
        public void PickResetCostsTheTimeLeftShareAndAtLeastAnHourOfPPS()
        {
            StartGame();
            // One item level gives a nonzero PPS, so the reset price is not zero.
            GameData.ppsItemLevels["plainHelmet"] = 2;
            GameData.updatePPS();
            EmptyTheStore();

            // Just closed: the whole reset price, 43000 times the top biome's PPS.
            double full = PickSyncController.TotalAccumulatedPPSForBiome(Biomes.Plain) * 86000d / 2d;
            // The lower bound leaves room for the time that passes between closing and this call,
            // which shrinks the time-left share slightly.
            Assert.InRange(PickSyncController.GetPickResetCost(), full * 0.999, full);

            // Almost refilled: never below an hour of picks per second.
            PickSyncController.m_LastBlockEmpty = DateTime.UtcNow.AddSeconds(-GameBalance.gameBalance.pickSinkRefillTime + 1);
            // One pick below the floor: the reset fails and the store stays closed.
            GameData.currentPicks = 3600 * GameData.picksPS - 1;
            Assert.False(PickSyncController.ResetWithPicks());
            Assert.True(PickSyncController.IsPickStoreClosed());

            // Ten picks above the floor: the reset succeeds and exactly 10 remain, so the charge
            // was the floor itself.
            GameData.currentPicks = 3600 * GameData.picksPS + 10;
            Assert.True(PickSyncController.ResetWithPicks());
            Assert.False(PickSyncController.IsPickStoreClosed());
            Assert.Equal(10, GameData.currentPicks, 6);
        }

        /// <summary>The host's store screen shown, the server's offers (these, read with the events at the login) loaded.</summary>
        static UIStoreScreen ShowStore(params SpecialOfferData[] offers)
        {
            // The offers go into title data as JSON before StartGame, so the login reads them; the
            // Advance lets that finish, and the Tick after Show lets the screen build its buttons.
            PlayFab.StandIn.SetTitleData(SpecialOfferController.OffersTitleDataKey, Newtonsoft.Json.JsonConvert.SerializeObject(offers));
            StartGame();
            StandInPlayer.Advance(1f);
            UIScreenManager.Instance.Show("UIStoreScreen");
            StandInPlayer.Tick(0.01f);
            return UIStoreScreen.Instance;
        }

        /// <summary>
        /// Times are offsets in seconds from now: a negative start has already begun, and a
        /// negative end has already passed.
        /// </summary>
        static SpecialOfferData Offer(string iap, long startFromNow, long endFromNow)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return new SpecialOfferData { iap_id = iap, startTimeUnix = now + startFromNow, endTimeUnix = now + endFromNow };
        }

        [Fact]
        public void TheStoreScreenKeepsOneButtonPerLiveOfferAndDropsEndedOnes()
        {
            // Two live Winter offers and one Harvest offer that ended a minute ago.
            UIStoreScreen store = ShowStore(Offer("WinterOfferSm", -60, 3600), Offer("WinterOfferLg", -60, 3600), Offer("HarvestOfferSm", -7200, -60));
            var buttons = store.GetComponentsInChildren<UIRunicStoreEventOffer>(true);
            // The search includes inactive children. Only the two live offers get buttons, in the
            // order Lg then Sm.
            Assert.Equal(new[] { "WinterOfferLg", "WinterOfferSm" }, Array.ConvertAll(buttons, b => b.offerData.iap_id));
            Assert.All(buttons, b => Assert.True(b.IsActive));
            // The specials header also holds both event buttons.
            Assert.Equal(2, store.specialsHeader.eventButtons.Count);

            // The first offer ends: the next Show removes its button and keeps the other.
            SpecialOfferController.instance.eventOffers[0].endTimeUnix = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1;
            UIScreenManager.Instance.BackToRoot();
            // Leaving the screen deactivates the buttons.
            Assert.All(buttons, b => Assert.False(b.IsActive));
            UIScreenManager.Instance.Show("UIStoreScreen");
            StandInPlayer.Tick(0.01f);
            buttons = store.GetComponentsInChildren<UIRunicStoreEventOffer>(true);
            // The reshown screen drops the ended offer's button and keeps the other; the header
            // list is emptied.
            Assert.Equal(new[] { "WinterOfferLg" }, Array.ConvertAll(buttons, b => b.offerData.iap_id));
            Assert.Empty(store.specialsHeader.eventButtons);

            // A new login reads the offers again (the first one live again): the kept offer keeps its one button.
            UIScreenManager.Instance.BackToRoot();
            // A new login reads the title data again, where Sm is still live. Each offer then has
            // exactly one button, with Sm first.
            PFAuthController.PlayFabAuth(true);
            StandInPlayer.Advance(1f);
            UIScreenManager.Instance.Show("UIStoreScreen");
            StandInPlayer.Tick(0.01f);
            buttons = store.GetComponentsInChildren<UIRunicStoreEventOffer>(true);
            Assert.Equal(new[] { "WinterOfferSm", "WinterOfferLg" }, Array.ConvertAll(buttons, b => b.offerData.iap_id));
        }

        [Fact]
        public void AnOffersPressBuysItsProductAndOnlyAPaidOfferIsKept()
        {
            // Clears recorded purchases and the purchasing state so no earlier payment is queued.
            GameData.offersPurchased.Clear();
            UnityEngine.Purchasing.UnityPurchasing.StandIn.Reset();
            UIRunicStoreEventOffer offer = ShowStore(Offer("WinterOfferSm", -60, 3600)).GetComponentInChildren<UIRunicStoreEventOffer>();

            // No payment is queued, so the purchase fails, the failure popup shows its title key,
            // and nothing is recorded.
            offer.OnButtonPress();
            StandInPlayer.Advance(0.2f);
            Assert.Equal("UI_POPUP/IAP_FAILED_TITLE", UIScreenManager.Instance.GetActiveScreenComponent<UISimplePopup>().titleText.text);
            Assert.Empty(GameData.offersPurchased);

            // The next purchase of this product is paid, so the same press now records the offer
            // once.
            UnityEngine.Purchasing.UnityPurchasing.StandIn.PayNextPurchase("WinterOfferSm");
            offer.OnButtonPress();
            StandInPlayer.Advance(0.2f);
            Assert.Equal(new[] { "WinterOfferSm" }, GameData.offersPurchased);
        }

        [Fact]
        public void TheStoresChestButtonOpensTheChestPopupAndGrantsNothingWhilePickaxePowerBlocksIt()
        {
            // Clears any pickaxe power state before the store is built, so the button starts
            // unblocked.
            PickaxePowerController.ResetProgressionAndPower();
            UIChestIAPButton button = ShowStore().GetComponentInChildren<UIChestIAPButton>();
            var manager = UIScreenManager.Instance;
            GameData.chestPendingOpenQueue.Clear();
            // The label shows the balance's chest cost as a whole number.
            Assert.Equal(((int)GameBalance.gameBalance.GoldPremiumChestCost).ToString(), button.costText.text);
            // Snapshots chest, runic and paid-purchase counts so the checks below prove the popup
            // changed nothing.
            int opened = GameData.chestsOpened[(int)ChestSize.gold_premium];
            int runic = RunicDust.GetCount();
            int paid = RecordsController.GetIntRecord(Record.IAPsPurchasedValid);

            try
            {
                // While pickaxe power is active, the button shows a blocking popup instead of the
                // chest popup.
                PickaxePowerController.SetState(PickaxePowerController.PowerState.Active);
                button.OnIAPButton();
                Assert.Equal("UI_POPUP/PICKAXE_POWER_ACTIVE_TITLE", manager.GetActiveScreenComponent<UISimplePopup>().titleText.text);
                manager.BackToRoot();
                PickaxePowerController.ResetProgressionAndPower();

                // With power reset, the same press opens the chest popup set to gold_premium.
                button.OnIAPButton();
                Assert.Equal("ChestOpenPopup", manager.GetActiveScreenName());
                Assert.Equal(ChestSize.gold_premium, manager.GetActiveScreenComponent<UIChestInfoPopup>().chestSize);
                StandInPlayer.Advance(0.5f);

                // Opening the popup is no purchase: no chest, no runic, no paid purchase.
                Assert.Empty(GameData.chestPendingOpenQueue);
                Assert.Equal(opened, GameData.chestsOpened[(int)ChestSize.gold_premium]);
                Assert.Equal(runic, RunicDust.GetCount());
                Assert.Equal(paid, RecordsController.GetIntRecord(Record.IAPsPurchasedValid));
            }
            finally
            {
                // Resets power even if an assert fails, so later tests do not start blocked.
                PickaxePowerController.ResetProgressionAndPower();
            }
        }

        [Fact]
        public void TheChestPopupShowsItsDropLinesAndSellsTheChestForRunicOrThroughTheAppStore()
        {
            // Builds the whole scene, then one Tick lets it start before the popup is shown.
            Program.BuildScene();
            StandInPlayer.Tick(0.01f);
            UIScreenManager.Instance.Show("ChestOpenPopup");
            var popup = UIScreenManager.Instance.GetActiveScreenComponent<UIChestInfoPopup>();
            popup.SetIAPChestSize(ChestSize.gold_premium);
            var lines = popup.GetComponentsInChildren<UIChestDropInfoLine>(true);
            // For this chest the block line reads 80-200 and the runic line is hidden.
            Assert.Equal("80-200", Array.Find(lines, l => l.dropType == ChestDrops.DropType.Block).textComponent.text);
            Assert.False(Array.Find(lines, l => l.dropType == ChestDrops.DropType.Runic).gameObject.activeSelf);

            int cost = GameBalance.gameBalance.GoldPremiumChestCost;
            int opened = GameData.chestsOpened[(int)ChestSize.gold_premium];
            // One runic short: BuyChest fails and the balance is untouched.
            RunicDust.Award(cost - 1, RunicDust.RunicRewardOrigins.Offerwall);
            Assert.False(popup.BuyChest());
            Assert.Equal(cost - 1, RunicDust.GetCount());
            RunicDust.Award(1, RunicDust.RunicRewardOrigins.Offerwall);
            // The exact price is spent down to zero and one chest is opened.
            Assert.True(popup.BuyChest());
            Assert.Equal(0, RunicDust.GetCount());
            Assert.Equal(opened + 1, GameData.chestsOpened[(int)ChestSize.gold_premium]);

            // A chest without a runic price is the app store's: unpaid, then paid.
            StandInPlayer.Advance(1f);
            // This chest has no runic price, so BuyChest goes through the app store. Unpaid, it
            // opens nothing; with PickFeatureSmall paid, it opens one.
            popup.SetIAPChestSize(ChestSize.pickaxechest);
            opened = GameData.chestsOpened[(int)ChestSize.pickaxechest];
            popup.BuyChest();
            StandInPlayer.Advance(1f);
            Assert.Equal(opened, GameData.chestsOpened[(int)ChestSize.pickaxechest]);
            UnityEngine.Purchasing.UnityPurchasing.StandIn.PayNextPurchase("PickFeatureSmall");
            popup.BuyChest();
            StandInPlayer.Advance(1f);
            Assert.Equal(opened + 1, GameData.chestsOpened[(int)ChestSize.pickaxechest]);
        }

        // Store rows, seasonal treasures and the store pip

        static PPSItem PlainHelmet()
        {
            // The Helmet chain from the equipment data; its item list runs in chain order.
            var chain = Fentetix.ScriptableSingleton<PPSEquipmentManagerData>.Instance.allPPSEquipmentData[PPSEquipment.Helmet];
            // A saved game holds a level for every item, 0 for the ones not bought.
            foreach (PPSItem item in chain.ppsEquipments) GameData.ppsItemLevels[item.itemId] = 0;
            // The first item is the plainHelmet, as the catalogue test confirms by identity.
            return chain.ppsEquipments[0];
        }

        [Fact]
        public void BuyingEquipmentSpendsItsBlocksLevelsTheItemAndRaisesPPS()
        {
            StartGame();
            // Prestige 1 allows two levels per item, so the row can move to a second level after
            // the first purchase.
            PrestigeController.Level = 1;
            GameData.updatePPS();
            double ppsBefore = GameData.rawPPS;
            PPSItem helmet = PlainHelmet();
            // Equipment rows are priced in the biome's commonest block.
            BlockIndex block = PPSGear.GetCommonestBlock(Biomes.Plain);
            var row = new GearStoreItem(Struts.ItemType.Equipment, helmet);

            Assert.False(row.skipped);
            Assert.Equal(block, row.iCost.currencyBlock);
            Assert.Equal(helmet.blockCost, row.iCost.cost);
            Assert.Equal("+4.5 PPS", row.subLabel);

            // Not enough blocks: the row shows have/need and nothing is spent or levelled.
            GameData.AddBlockToInventory(block, helmet.blockCost - 1);
            row.UpdateItem();
            // Short of the cost, the label reads have/need; for example a cost of 50 with 49 held
            // shows "49/50".
            Assert.Equal((helmet.blockCost - 1) + "/" + helmet.blockCost, row.costLabel);
            Assert.False(row.affordable);
            Assert.False(GearStore.Buy(row));
            Assert.Equal(helmet.blockCost - 1, (int)GameData.activeBlockInventory[(int)block]);
            Assert.Equal(0, GameData.ppsItemLevels[helmet.itemId]);

            // One more block reaches the cost exactly, so the label drops to just the cost and the
            // purchase uses every block.
            GameData.AddBlockToInventory(block, 1);
            row.UpdateItem();
            Assert.Equal(helmet.blockCost.ToString(), row.costLabel);
            Assert.True(GearStore.Buy(row));
            Assert.Equal(0, (int)GameData.activeBlockInventory[(int)block]);
            Assert.Equal(1, GameData.ppsItemLevels[helmet.itemId]);
            // Raw PPS rises by exactly the item's base PPS.
            Assert.Equal(ppsBefore + helmet.basePPS, GameData.rawPPS, 6);

            // The refreshed row sells the second level (prestige 1 allows two) on the cost curve.
            Assert.False(row.skipped);
            Assert.Equal(2, row.nextLevel);
            // The second level's price comes from the cost tier curve and is higher than the base
            // cost.
            Assert.Equal(ItemCostTiers.ScaledCostForItem(helmet.blockCost, 2), row.iCost.cost);
            Assert.True(row.iCost.cost > helmet.blockCost);
        }

        [Fact]
        public void TheCatalogueHoldsTheEquipmentItemsThemselvesAndTheSeasonsTreasures()
        {
            StartGame();
            PPSItem helmet = Fentetix.ScriptableSingleton<PPSEquipmentManagerData>.Instance.allPPSEquipmentData[PPSEquipment.Helmet].ppsEquipments[0];
            // The catalogue returns the very same object held in the equipment data.
            Assert.Same(helmet, PPSItemManager.instance.GetPPSItemForId("plainHelmet"));
            Assert.Same(BiomeController.instance.GetBiomeScriptableObjectData(Biomes.Plain), helmet.biomeData);
            PPSItemManager.IncrementItem("plainHelmet");
            Assert.True(PPSItemManager.instance.IsPPSItemUnlocked("plainHelmet"));
            // One level of the helmet from a zero start gives 4.5 raw PPS.
            Assert.Equal(4.5, GameData.rawPPS, 6);
            // Exactly one item belongs to the Winter season.
            Assert.Equal(SpecialEvent.Winter, Assert.Single(PPSItemManager.instance.GetPPSItemsForSeason(SpecialEvent.Winter)).season);
        }

        [Fact]
        public void TheStoreMadeAtStartSellsGearAMachineAndAGiftOfPicksForTheirCost()
        {
            Program.BuildScene();
            StandInPlayer.Tick(0.01f);
            // The store built at start holds a helmet row that is not skipped.
            Assert.Contains(GameData.GearStoreItemList, r => r.ppsItem != null && r.ppsItem.itemId == "plainHelmet" && !r.skipped);

            // Blocks for the helmet and not the sword; the helmet once (prestige 0), the desert's helmet waits for the desert.
            BlockIndex block = PPSGear.GetCommonestBlock(Biomes.Plain);
            // Holding 60 blocks and having 10 left after the helmet means the helmet took 50.
            GameData.AddBlockToInventory(block, 60);
            double ppsBefore = GameData.rawPPS;
            Assert.True(GearStore.BuyItem("plainHelmet"));
            Assert.False(GearStore.BuyItem("plainSword"));
            // A second helmet fails because prestige 0 allows one level; the Desert helmet fails
            // because Desert is locked.
            Assert.False(GearStore.BuyItem("plainHelmet"));
            Assert.False(GearStore.BuyItem("desertHelmet"));
            Assert.Equal(10, (int)GameData.activeBlockInventory[(int)block]);
            Assert.Equal(ppsBefore + 4.5, GameData.rawPPS, 6);
            // The new PPS feeds idle damage, and picks then grow over three seconds.
            Assert.True(IdleDamageController.currentIdleHitDamage > 0);
            double picks = GameData.currentPicks;
            StandInPlayer.Advance(3f);
            Assert.True(GameData.currentPicks > picks);

            // A machine for its blocks, one level per prestige.
            PrestigeController.Level = 1;
            try
            {
                Assert.False(GearStore.BuyItem("MythicalMachineOfFrost"));
                // The machine fails without TearsOfFrost. With 25 it succeeds and uses all 25,
                // reaching level 1.
                GameData.AddBlockToInventory(BlockIndex.TearsOfFrost, 25);
                Assert.True(GearStore.BuyItem("MythicalMachineOfFrost"));
                Assert.Equal(1, MythicalBlockController.MythicalItemDefinitions[MythicalPPSItemType.MythicalMachineOfFrost].playerData.Level);
                Assert.Equal(0, (int)GameData.activeBlockInventory[(int)BlockIndex.TearsOfFrost]);
            }
            finally
            {
                // Restores prestige and the mythical state even if an assert fails.
                PrestigeController.Level = 0;
                MythicalBlockController.MythicalItemDefinitions = null;
            }

            // A gift of picks for its runic: an hour of picks per second.
            Assert.False(GearStore.BuyItem("GiftOfPicks"));
            RunicDust.Award(25, RunicDust.RunicRewardOrigins.Offerwall);
            picks = GameData.currentPicks;
            Assert.True(GearStore.BuyItem("GiftOfPicks"));
            Assert.Equal(picks + 3600 * GameData.rawPPS, GameData.currentPicks, 3);
            Assert.Equal(0, RunicDust.GetCount());
        }

        [Fact]
        public void EquipmentOfALockedBiomeOrAtItsLevelCapLeavesTheStore()
        {
            PPSItem helmet = PlainHelmet();
            // Level 1 is the cap at prestige 0, so the plain helmet is done and the chain's next
            // item, the Desert helmet, is locked.
            GameData.ppsItemLevels[helmet.itemId] = 1;
            // Prestige 0: one level per item, and the desert's helmet waits for the desert.
            var row = new GearStoreItem(Struts.ItemType.Equipment, helmet);
            // A row with nothing sellable is skipped.
            Assert.True(row.skipped);

            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            // Once Desert is unlocked the row moves on to the Desert helmet, priced in the
            // Desert's commonest block.
            row = new GearStoreItem(Struts.ItemType.Equipment, helmet);
            Assert.False(row.skipped);
            Assert.Equal("desertHelmet", row.ppsItem.itemId);
            Assert.Equal(PPSGear.GetCommonestBlock(Biomes.Desert), row.iCost.currencyBlock);
        }

        [Fact]
        public void TheStoreDiscountLowersTheEquipmentCostShownAndPaid()
        {
            StartGame();
            PPSItem helmet = PlainHelmet();
            BlockIndex block = PPSGear.GetCommonestBlock(Biomes.Plain);
            // A 20 percent store discount from one stat source, removed in finally.
            StatController.UpdatePlayerStat(Stat.StoreDiscount, StatAdderHelper.StatAdderHelperSources.Source1, 20f);
            try
            {
                var row = new GearStoreItem(Struts.ItemType.Equipment, helmet);
                // The discount is floored before subtracting; for example a cost of 47 loses
                // floor(9.4) = 9 and becomes 38.
                int discounted = helmet.blockCost - (int)Math.Floor(helmet.blockCost * 0.2);
                Assert.Equal(discounted, row.iCost.cost);
                // With no blocks held, the label shows 0 over the discounted price.
                Assert.Equal("0/" + discounted, row.costLabel);

                GameData.AddBlockToInventory(block, helmet.blockCost);
                Assert.True(GearStore.Buy(row));
                // Paying the discounted price from a full cost's worth of blocks leaves the
                // difference.
                Assert.Equal(helmet.blockCost - discounted, (int)GameData.activeBlockInventory[(int)block]);
            }
            finally
            {
                StatController.RemoveStatModifier(Stat.StoreDiscount, StatAdderHelper.StatAdderHelperSources.Source1);
            }
        }

        static PPSItem WinterTreasure()
        {
            // Built in memory rather than taken from the catalogue: a Winter treasure costing 30
            // Snow, awarding runic, with a 5 percent PPS boost.
            var treasure = ScriptableObject.CreateInstance<PPSItem>();
            treasure.itemId = "testWinterTreasure";
            treasure.nameTerm = "Treasure/Winter";
            treasure.IsSeasonal = true;
            treasure.season = SpecialEvent.Winter;
            treasure.costBlock = BlockIndex.Snow;
            treasure.blockCost = 30;
            treasure.doesAwardRunic = true;
            treasure.percentPPSBoost = 0.05f;
            return treasure;
        }

        [Fact]
        public void ASeasonalTreasureIsSoldInItsSeasonAndBoughtOnceForItsCost()
        {
            // Puts an image pulse with its image into the scene and sets graphics quality to 0
            // before the purchases.
            var pulse = Add<UIImagePulse>();
            pulse.pulseImage = Part<UnityEngine.UI.Image>(pulse);
            GameData.gfxQualitySetting = 0;
            // The active season is static, so it is saved and restored in finally.
            SpecialEvent season = EventController.ACTIVE_SEASON;
            PPSItem treasure = WinterTreasure();
            try
            {
                EventController.ACTIVE_SEASON = SpecialEvent.Easter;
                // Outside its season the treasure row is skipped.
                Assert.True(new GearStoreItem(Struts.ItemType.SeasonalTreasure, treasure).skipped);

                EventController.ACTIVE_SEASON = SpecialEvent.Winter;
                var row = new GearStoreItem(Struts.ItemType.SeasonalTreasure, treasure);
                Assert.False(row.skipped);
                // The boost 0.05 is shown as +5% PPS.
                Assert.Equal("+5% PPS", row.subLabel);

                GameData.AddBlockToInventory(BlockIndex.Snow, 29);
                // One Snow short: the purchase fails and blocks, level and runic are unchanged.
                Assert.False(SeasonalGear.AttemptTreasurePurchase(treasure));
                Assert.Equal(29, (int)GameData.activeBlockInventory[(int)BlockIndex.Snow]);
                Assert.Equal(0, treasure.GetLevel());
                Assert.Equal(0, RunicDust.GetCount());

                GameData.AddBlockToInventory(BlockIndex.Snow, 1);
                // At exactly 30 Snow it succeeds, uses every block, reaches level 1 and awards 50
                // runic.
                Assert.True(SeasonalGear.AttemptTreasurePurchase(treasure));
                Assert.Equal(0, (int)GameData.activeBlockInventory[(int)BlockIndex.Snow]);
                Assert.Equal(1, treasure.GetLevel());
                Assert.Equal(50, RunicDust.GetCount());

                // Bought once: the row leaves the store.
                row.UpdateItem();
                Assert.True(row.skipped);
            }
            finally
            {
                EventController.ACTIVE_SEASON = season;
            }
        }

        [Fact]
        public void PowerUpRowsCostTheBalancesRunicAndTheLeafFallOnlyInTheHarvest()
        {
            // Power-up rows are priced in runic at the balance's cost.
            var refresh = new GearStoreItem(Struts.ItemType.StorePowerup, (int)Struts.StorePowerups.CooldownRefresh);
            Assert.Equal(BlockIndex.Runic, refresh.iCost.currencyBlock);
            Assert.Equal(GameBalance.gameBalance.cooldownRefreshCost, refresh.iCost.cost);
            var mob = new GearStoreItem(Struts.ItemType.StorePowerup, (int)Struts.StorePowerups.InstantMob);
            Assert.Equal(GameBalance.gameBalance.mobSummonCost, mob.iCost.cost);
            // With zero runic the mob row is unaffordable; awarding its exact cost makes it
            // affordable, and the purchase spends it all.
            Assert.False(mob.affordable);
            RunicDust.Award(GameBalance.gameBalance.mobSummonCost, RunicDust.RunicRewardOrigins.Offerwall);
            Assert.True(mob.affordable);
            Assert.True(mob.iCost.AttemptPurchase());
            Assert.Equal(0, RunicDust.GetCount());

            // The LeafFall row is skipped in the season active during this test.
            Assert.True(new GearStoreItem(Struts.ItemType.StorePowerup, (int)Struts.StorePowerups.LeafFall).skipped);
        }

        [Fact]
        public void TheStorePipShowsWhenAnItemOrAPickaxeCanBeBought()
        {
            PPSItem helmet = PlainHelmet();
            BlockIndex block = PPSGear.GetCommonestBlock(Biomes.Plain);
            StartGame();
            // The pip's target object shows when something is affordable.
            GameObject target = UnityEngine.Object.FindObjectOfType<StoreItemAvailablePip>().targetObject;
            Assert.False(target.activeSelf);

            GameData.AddBlockToInventory(block, helmet.blockCost);
            // Holding exactly the helmet's cost shows the pip, and one block fewer hides it, so
            // the pip tracks the exact threshold.
            Assert.True(target.activeSelf);
            GameData.RemoveBlockFromInventory(block, 1);
            Assert.False(target.activeSelf);

            // A locked pickaxe sold for blocks the player has.
            Pickaxe clay = Pickaxe.Clay;
            // Clay must be both locked and purchasable for the pip to count it.
            Assert.True(PickaxeController.IsLocked(clay) && PickaxeController.IsPurchasable(clay));
            GameData.AddBlockToInventory(PickaxeController.GetPurchaseBlock(clay), PickaxeController.GetBlockCost(clay));
            Assert.True(target.activeSelf);
        }
    

        [Fact]
        public void TheCollectionCountsTheLevelsOfTheChainsTopItemAgainstWhatCanBeOwned()
        {
            PPSItem helmet = PlainHelmet();
            // Prestige 2 allows three levels per item, and both helmets are given levels, with
            // Desert unlocked.
            PrestigeController.Level = 2;
            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            GameData.ppsItemLevels[helmet.itemId] = 3;
            GameData.ppsItemLevels["desertHelmet"] = 1;

            var gear = new GearItem(Struts.ItemType.Equipment, helmet);
            // The collection entry follows the chain to its top item, the Desert helmet.
            Assert.Equal("desertHelmet", gear.ppsItem.itemId);
            Assert.True(gear.unlocked);
            // The level 4 matches the chain's levels summed, 3 plus 1.
            Assert.Equal(4, gear.level);
            Assert.Equal(1, gear.GetNumUnlocked());
            // One item owned against three levels allowed at prestige 2.
            Assert.Equal(3, gear.GetNumUnlockable());

            GameData.biomeItems[(int)BiomeItem.PlainRelic] = 2;
            // Adds GameLogic before the relic entry is built; the relic counts 2 owned against 3
            // possible.
            Add<GameLogic>();
            var relic = new GearItem(Struts.ItemType.BiomeSpecific, (int)BiomeItem.PlainRelic);
            Assert.Equal(2, relic.GetNumUnlocked());
            Assert.Equal(3, relic.GetNumUnlockable());
        }
    }
}
