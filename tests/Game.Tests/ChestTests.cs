/*
 * Covers chests from discovery to reward. Chests fill slots from a weighted shuffled bag, unlock
 * on a timer and are opened into inventory, with the chest memory guarantee, a pending queue and
 * grants through the inventory handler. Later groups check the drop-info rows of the contents
 * view, reward collection and the mailbox, the per-biome block inventory list, the opened-chests
 * record and artifact drops. Chest counts, queues, pickaxe unlocks and chest memory are static, so
 * the constructor resets them and fixes the random seed before each test. Tests that change shared
 * balance data or static flags put them back in finally blocks.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using PickCrafter.ItemSystem;
using PickCrafter.ItemSystem.Behaviors;
using PickCrafter.ItemSystem.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Inherits the scene helpers (Add, StartMining) and teardown from SceneTest.
    /// </summary>
    public class ChestTests : SceneTest
    {
        public ChestTests()
        {
            GameData.activeBlockInventory = new ObscuredInt[GameData.activeBlockInventory.Length];
            GameData.chestPendingOpenQueue.Clear();
            GameData.chestsOpened = new int[GameData.chestsOpened.Length];
            GameData.currentPicks = 0;
            // Droppable pickaxes are locked again so pickaxe drops and the memory guarantee have
            // something to unlock.
            foreach (Pickaxe pickaxe in ChestController.GetDroppablePickaxes())
                GameData.pickaxesUnlocked[(int)pickaxe] = false;
            // Zeroed memory counts mean a guarantee fires only where a test sets a count near its
            // threshold.
            ChestMemory.instance.counts = new int[ChestMemory.instance.counts.Length];
            ResourceManager.rand = new System.Random(5);
            PrestigeController.Level = 0;
            // Badge stat modifiers from the stat test would otherwise raise drop ranges and
            // chances in other tests.
            StatController.RemoveAllStatModifiersForOrigin(StatAdderHelper.StatAdderHelperSources.Badge);
        }

        [Fact]
        public void FoundChestsFillFreeSlotsAndAreRefusedWhenNoneIsFree()
        {
            ChestController chests = Add<ChestController>();
            StandInPlayer.Tick(0.01f);
            // Every slot takes a discovered chest, each of which starts locked.
            for (int i = 0; i < ChestController.ChestSlotCount; i++)
                Assert.True(chests.TryAddChest(chests.DiscoverNextChest()));
            Assert.All(chests.chests, c => Assert.Equal(ChestState.locked, c.chestState));
            // With every slot taken any chest is refused. Because this one is passed in directly,
            // the discover index stays at the slot count.
            Assert.False(chests.TryAddChest(ChestSize.iron));
            Assert.Equal(ChestController.ChestSlotCount, chests.chestDiscoverIndex);
        }

        [Fact]
        public void TheFoundChestBagFollowsTheBalanceWeightsAndStartsOverWithANewSeed()
        {
            ChestController chests = Add<ChestController>();
            StandInPlayer.Tick(0.01f);
            int seed = chests.chestShuffleSeed;
            // One full bag has 143 entries: 120 iron, 18 silver, 1 diamond and 4 of other sizes.
            var bag = Enumerable.Range(0, 143).Select(i => chests.DiscoverNextChest()).ToList();
            Assert.Equal(120, bag.Count(s => s == ChestSize.iron));
            Assert.Equal(18, bag.Count(s => s == ChestSize.silver));
            Assert.Equal(1, bag.Count(s => s == ChestSize.diamond));
            // The 144th draw starts a new bag: the seed changes and the index is 1, counting the
            // draw just made.
            chests.DiscoverNextChest();
            Assert.NotEqual(seed, chests.chestShuffleSeed);
            Assert.Equal(1, chests.chestDiscoverIndex);
        }

        [Fact]
        public void ALockedChestUnlocksOnTheFrameLoopAndOpeningGivesItsDrops()
        {
            ChestController chests = Add<ChestController>();
            StandInPlayer.Tick(0.01f);
            ChestController.ChestOpenAnimation opened = null;
            System.Action<ChestController.ChestOpenAnimation> seen = o => opened = o;
            ChestController.OnChestOpened += seen;
            try
            {
                Assert.True(chests.TryAddChest(ChestSize.iron));
                // Opening a locked chest returns null.
                Assert.Null(chests.OpenChestInSlot(0));
                // Ten seconds short of the iron unlock time the chest is still locked; 11 more
                // seconds put it one second past and it unlocks.
                StandInPlayer.Advance(GameBalance.gameBalance.ChestDef.ChestDropsBySize[ChestSize.iron].UNLOCK_SECONDS - 10);
                Assert.Equal(ChestState.locked, chests.chests[0].chestState);
                StandInPlayer.Advance(11);
                Assert.Equal(ChestState.unlocked, chests.chests[0].chestState);

                // The finally block detaches the static handler even if the open fails.
                Assert.NotNull(chests.OpenChestInSlot(0));
            }
            finally
            {
                ChestController.OnChestOpened -= seen;
            }
            // An opened slot returns to the closed state.
            Assert.Equal(ChestState.closed, chests.chests[0].chestState);
            Assert.Equal(ChestSize.iron, opened.chestSize);
            Assert.NotEmpty(opened.blocks);
            // The inventory started at zero, so each block count must equal its drop exactly.
            foreach (var drop in opened.blocks)
                Assert.Equal(drop.Value, (int)GameData.activeBlockInventory[(int)drop.Key]);
            Assert.Equal(1, GameData.chestsOpened[(int)ChestSize.iron]);
        }

        [Fact]
        public void AFreeChestOpensAtOnceAndTheChestMemoryGuaranteesAPickaxe()
        {
            ChestController chests = Add<ChestController>();
            StandInPlayer.Tick(0.01f);
            // A free chest needs no timer and is unlocked as soon as it is added.
            Assert.True(chests.TryAddChest(ChestSize.free));
            Assert.Equal(ChestState.unlocked, chests.chests[0].chestState);

            // One short of the organic pickaxe threshold, so this opening must give a pickaxe and
            // reset the count to 0.
            ChestMemory.instance.counts[(int)ChestMemoryIndex.PickaxeOrganic] = GameBalance.gameBalance.ChestMemoryOrganicPickaxe - 1;
            ChestController.ChestOpenAnimation opened = chests.OpenChestInSlot(0);
            Assert.True(opened.hasPickaxe);
            Assert.True(PickaxeController.IsUnlocked(opened.pickaxe));
            Assert.Equal(0, ChestMemory.instance.counts[(int)ChestMemoryIndex.PickaxeOrganic]);
        }

        [Fact]
        public void QueuedChestsOpenOneAfterAnotherAndRunTheCallback()
        {
            ChestController chests = Add<ChestController>();
            StandInPlayer.Tick(0.01f);
            bool called = false;
            // While this animation is open, queued chests wait: processing the queue leaves both
            // irons in it.
            ChestController.ChestOpenAnimation first = chests.StartChestOpen(ChestSize.supermagical_premium, false, false);
            first.Callback = () => called = true;
            GameData.chestPendingOpenQueue.Enqueue(ChestSize.iron);
            GameData.chestPendingOpenQueue.Enqueue(ChestSize.iron);
            GameData.ProcessChestPendingQueue();
            Assert.Equal(2, GameData.chestPendingOpenQueue.Count);
            // The next tick finishes the first opening and runs its callback. Each of the next two
            // ticks opens one queued iron.
            StandInPlayer.Tick(0.01f);
            Assert.True(called);
            StandInPlayer.Tick(0.01f);
            StandInPlayer.Tick(0.01f);
            Assert.Empty(GameData.chestPendingOpenQueue);
            Assert.Equal(2, GameData.chestsOpened[(int)ChestSize.iron]);
        }

        [Fact]
        public void GrantedGiftPicksShowTheAwardScreenAndAPickaxeChestIsUpgradedOnceAllPickaxesAreUnlocked()
        {
            StartMining();
            GameData.currentPicks = 0;
            PickCrafterInventoryHandler handler = Add<PickCrafterInventoryHandler>();

            // Granting a picks item adds its picks value and shows the award screen with that
            // item.
            var gift = new GiftPicksItem { itemId = "gift" };
            gift.data["picks"] = 500;
            handler.GrantItem(gift, 1, "test");
            Assert.Equal(500, GameData.currentPicks);
            Assert.Same(gift, UIScreenManager.Instance.GetActiveScreenComponent<UIScreenAwardItem>().item);

            // An item with no picks entry adds nothing.
            var empty = new GiftPicksItem { itemId = "empty" };
            handler.GrantItem(empty, 1, "test");
            Assert.Equal(500, GameData.currentPicks);

            // With every droppable pickaxe unlocked, a pickaxe chest is granted as a
            // supermagical_premium instead.
            foreach (Pickaxe pickaxe in ChestController.GetDroppablePickaxes())
                GameData.pickaxesUnlocked[(int)pickaxe] = true;
            var chest = new ItemDefinition { itemId = "pickaxechest", IsChest = true, chestSize = ChestSize.pickaxechest };
            // Of the 3 granted, one opens at once and two are queued; no pickaxe chest is counted.
            handler.GrantItem(chest, 3, "test");
            Assert.Equal(1, GameData.chestsOpened[(int)ChestSize.supermagical_premium]);
            Assert.Equal(new[] { ChestSize.supermagical_premium, ChestSize.supermagical_premium }, GameData.chestPendingOpenQueue.ToArray());
            Assert.Equal(0, GameData.chestsOpened[(int)ChestSize.pickaxechest]);
        }
    
        // Chest contents view
        static UIChestDropInfoLine DropLine(ChestDrops.DropType dropType)
        {
            // Builds a row for one drop type with the image, text and localize components that
            // UpdateView writes to.
            UIChestDropInfoLine line = Add<UIChestDropInfoLine>("DropLine" + dropType);
            line.dropType = dropType;
            line.icon = line.gameObject.AddComponent<UnityEngine.UI.Image>();
            line.textComponent = line.gameObject.AddComponent<TMPro.TextMeshProUGUI>();
            line.textLoc = line.gameObject.AddComponent<I2.Loc.Localize>();
            return line;
        }

        static string Chance(string colour, UIDropChance chance)
        {
            // Builds the text a chance row is expected to show: the colour tag around the
            // localized chance name, then " %".
            return "<color=" + colour + ">" + Localizer.GetLocalString(chance) + "</color> %";
        }

        [Fact]
        public void TheContentsViewListsASizesDropsWithTheirChanceColours()
        {
            // One row per drop type, keyed by type, so the assertions can check which rows are
            // visible and in what order.
            var lines = System.Enum.GetValues(typeof(ChestDrops.DropType)).Cast<ChestDrops.DropType>().ToDictionary(t => t, DropLine);

            foreach (UIChestDropInfoLine line in lines.Values)
                line.UpdateView(ChestSize.free);

            // 2-3 drops of 5-10 common blocks, of 1-2 rare ones.
            Assert.Equal("10-30", lines[ChestDrops.DropType.Block].textComponent.text);
            // The rare range is 2×1 to 3×2, followed by a colour tag that ends with the localized
            // Rare name.
            Assert.StartsWith("2-6 <color=#", lines[ChestDrops.DropType.RareBlock].textComponent.text);
            Assert.EndsWith(Localizer.GetLocalString(Rarity.Rare) + "</color>", lines[ChestDrops.DropType.RareBlock].textComponent.text);
            Assert.Equal(Chance(ResourceManager.chanceLow, UIDropChance.Low), lines[ChestDrops.DropType.Ability].textComponent.text);
            Assert.Equal(Chance(ResourceManager.chanceLow, UIDropChance.Low), lines[ChestDrops.DropType.Runic].textComponent.text);
            // The free chest shows block, rare block, ability and runic rows; the pickaxe row is
            // hidden.
            Assert.Equal(new[] { ChestDrops.DropType.Block, ChestDrops.DropType.RareBlock, ChestDrops.DropType.Ability, ChestDrops.DropType.Runic },
                lines.Where(l => l.Value.gameObject.activeSelf).Select(l => l.Key));

            // The iron chest drops pickaxes (the row hidden for the free chest shows again), and no
            // runic as it is not free.
            foreach (UIChestDropInfoLine line in lines.Values)
                line.UpdateView(ChestSize.iron);
            // The iron chest shows its pickaxe row at low chance and hides the runic row.
            Assert.Equal(Chance(ResourceManager.chanceLow, UIDropChance.Low), lines[ChestDrops.DropType.Pickaxe].textComponent.text);
            Assert.Equal(new[] { ChestDrops.DropType.Block, ChestDrops.DropType.RareBlock, ChestDrops.DropType.Ability, ChestDrops.DropType.Pickaxe },
                lines.Where(l => l.Value.gameObject.activeSelf).Select(l => l.Key));

            // A row is not listed twice while the guarantee row shows it.
            UIChestDropInfoLine guarantee = DropLine(ChestDrops.DropType.Pickaxe);
            // The row marked IsInGuaranteeArea shows the pickaxe; the regular pickaxe row is then
            // hidden.
            guarantee.IsInGuaranteeArea = true;
            guarantee.UpdateView(ChestSize.iron);
            lines[ChestDrops.DropType.Pickaxe].UpdateMaybeViewBasedOnGuarantee(ChestSize.iron, guarantee);
            Assert.False(lines[ChestDrops.DropType.Pickaxe].gameObject.activeSelf);

            // A size whose drops and rare blocks are fixed still shows its one quantity.
            ChestDropData free = GameBalance.gameBalance.ChestDef.ChestDropsBySize[ChestSize.free];
            (int drops, int rare) = (free.BLOCK_DROP_MAX, free.BLOCK_RARE_MAX);
            (free.BLOCK_DROP_MAX, free.BLOCK_RARE_MAX) = (free.BLOCK_DROP_MIN, free.BLOCK_RARE_MIN);
            // The max fields of the shared balance data are set to the min, so they are restored
            // in finally even if an assertion fails.
            try
            {
                lines[ChestDrops.DropType.RareBlock].UpdateView(ChestSize.free);
                Assert.True(lines[ChestDrops.DropType.RareBlock].gameObject.activeSelf);
                // With min equal to max the range still reads 2-2 (2 drops × 1 rare) and the row
                // stays visible.
                Assert.StartsWith("2-2 <color=#", lines[ChestDrops.DropType.RareBlock].textComponent.text);
            }
            finally
            {
                (free.BLOCK_DROP_MAX, free.BLOCK_RARE_MAX) = (drops, rare);
            }
        }

        [Fact]
        public void TheChestStatsRaiseTheFreeChestsBlocksAndAbilityChanceOnly()
        {
            UIChestDropInfoLine blocks = DropLine(ChestDrops.DropType.Block);
            UIChestDropInfoLine ability = DropLine(ChestDrops.DropType.Ability);
            // The ChestBlockQuantities bonus of 50 raises the free chest's range from 10-30 to
            // 15-45 (×1.5). The ChestAbilityFind bonus of 9 lifts its ability chance from Low to
            // Mid.
            StatController.UpdatePlayerStat(Stat.ChestBlockQuantities, StatAdderHelper.StatAdderHelperSources.Badge, 50f);
            StatController.UpdatePlayerStat(Stat.ChestAbilityFind, StatAdderHelper.StatAdderHelperSources.Badge, 9f);

            blocks.UpdateView(ChestSize.free);
            ability.UpdateView(ChestSize.free);
            Assert.Equal("15-45", blocks.textComponent.text);
            Assert.Equal(Chance(ResourceManager.chanceMid, UIDropChance.Mid), ability.textComponent.text);

            // The iron chest keeps 10-30 and a low ability chance, so the bonuses apply to the
            // free chest only.
            blocks.UpdateView(ChestSize.iron);
            ability.UpdateView(ChestSize.iron);
            Assert.Equal("10-30", blocks.textComponent.text);
            Assert.Equal(Chance(ResourceManager.chanceLow, UIDropChance.Low), ability.textComponent.text);
        }

        // Rewards and mailbox
        [Fact]
        public void CollectingEachRewardTypeGivesItAndTheMailboxKeepsIt()
        {
            // An image pulse and a chest controller are added before collecting, alongside the
            // rewards below.
            Add<UIImagePulse>().pulseImage = Add<UnityEngine.UI.Image>("Pulse");
            Add<ChestController>();
            StandInPlayer.Tick(0.01f);
            GameData.localInboxRewards.Clear();
            Ability ability = AbilityController.AbilityCollection[AbilityType.PPSBoostPotion];
            ability.UnlockAbility();
            ability.Quantity = 0;
            Pickaxe pickaxe = ChestController.GetDroppablePickaxes().First();
            int runic = RunicDust.GetCount();

            // An amount of 2.9 queues two iron chests; the fraction does not add a third.
            var chest = new RewardData { rewardType = RewardData.RewardType.chest, chestSizeToAward = ChestSize.iron, amount = 2.9 };
            chest.Collect();
            new RewardData { rewardType = RewardData.RewardType.ability, ability = AbilityType.PPSBoostPotion, amount = 3 }.Collect();
            new RewardData { rewardType = RewardData.RewardType.pickaxe, pickaxeToAward = pickaxe }.Collect();
            new RewardData { rewardType = RewardData.RewardType.runic, amount = 40 }.Collect();
            new RewardData { rewardType = RewardData.RewardType.block, blockToAward = BlockIndex.Glass, amount = 7 }.Collect();

            Assert.Equal(new[] { ChestSize.iron, ChestSize.iron }, GameData.chestPendingOpenQueue.ToArray());
            Assert.Equal(3, ability.Quantity);
            Assert.True(PickaxeController.IsUnlocked(pickaxe));
            Assert.Equal(runic + 40, RunicDust.GetCount());
            Assert.Equal(7, (int)GameData.activeBlockInventory[(int)BlockIndex.Glass]);

            // Sending to the mailbox stores this same reward object and queues no more chests.
            chest.SendToMailbox();
            Assert.Same(chest, GameData.localInboxRewards.Single());
            Assert.Equal(2, GameData.chestPendingOpenQueue.Count);
        }

        // Block inventory view
        [Fact]
        public void TheBlockInventoryTabListsAHeaderPerUnlockedBiomeAndRowsOfItsOwnedBlocksForOpenGroups()
        {
            // Data is reset and the whole scene is built so the tab reads the real biome
            // definitions.
            GameData.resetData();
            Program.BuildScene();
            StandInPlayer.Tick(0.01f);
            GameData.AddBlockToInventory(BlockIndex.Dirt, 200, false);
            Assert.True(BiomeController.UnlockBiome(Biomes.Desert));
            BlockIndex[] plain = GameBalance.gameBalance.BiomeDef[Biomes.Plain].Keys.ToArray();
            BlockIndex desert = GameBalance.gameBalance.BiomeDef[Biomes.Desert].Keys.Except(plain).First();
            // Each plain block after the first gets 3; one desert-only block gets 4.
            foreach (BlockIndex block in plain.Skip(1))
                GameData.AddBlockToInventory(block, 3, false);
            GameData.AddBlockToInventory(desert, 4, false);
            UIBlockInventoryTab tab = Object.FindObjectOfType<UIBlockInventoryTab>();

            // Activating the tab builds its cell views from the current inventory.
            tab.SetActiveState(true);

            var cells = tab.scrollController.scroller.ActiveCellViews;
            // Plain blocks form rows of blocksPerRow, then the desert block forms a row of its
            // own. With two headers the cells are the rows plus 2. With 3 plain rows, for example,
            // the desert header is at index 4, which equals owned.Count.
            var owned = plain.Skip(1).Chunk(tab.scrollController.blocksPerRow).Select(row => row.Select(b => (b, "3")).ToArray()).ToList();
            owned.Add(new[] { (desert, "4") });
            Assert.Equal(owned.Count + 2, cells.Count);
            Assert.Equal(Localizer.GetTermKey(Biomes.Plain), ((BlockItemDisplayHeader)cells[0]).headerLocalize.Term);
            Assert.Equal(Localizer.GetTermKey(Biomes.Desert), ((BlockItemDisplayHeader)cells[owned.Count]).headerLocalize.Term);
            // Only active item displays count, so a row's empty trailing slots do not show up in
            // the comparison.
            Assert.Equal(owned, cells.OfType<BlockItemDisplayScrollRow>()
                .Select(r => r.itemDisplays.Where(w => w.gameObject.activeSelf).Select(w => (w.Block, w.countText.text)).ToArray()));

            // A closed group shows its header only.
            UIBlockInventoryTab.biomeTabExpanded[(int)Biomes.Desert] = false;
            try
            {
                // Toggling the tab off and on rebuilds its cells with the desert group collapsed.
                tab.SetActiveState(false);
                tab.SetActiveState(true);
            }
            finally
            {
                // biomeTabExpanded is static and shared by every tab, so it is set back.
                UIBlockInventoryTab.biomeTabExpanded[(int)Biomes.Desert] = true;
            }
            // The desert row is gone and its header stays at the same index.
            Assert.Equal(owned.Count + 1, cells.Count);
            Assert.IsType<BlockItemDisplayHeader>(cells[owned.Count]);
        }

        [Fact]
        public void OpenedChestsCountTheRecordAndGiveArtifactsButNeverTheBeastsMainAbility()
        {
            Program.BuildScene();
            StandInPlayer.Tick(0.01f);
            ChestController chests = ChestController.instance;
            // The record and artifacts are zeroed and the beast ability's quantity is set to 0, so
            // the assertions below measure only this test.
            RecordsController.SetRecord(Record.ChestsOpened, 0);
            ArtifactController.instance.ResetAll();
            Ability beast = AbilityController.AbilityCollection[AbilityType.TheBeastMainAbility];
            beast.Quantity = 0;

            // A free chest plus one queued iron opened over two ticks brings the record to 2 and
            // gives no artifacts.
            Assert.NotNull(chests.OpenFreeChest());
            GameData.chestPendingOpenQueue.Enqueue(ChestSize.iron);
            StandInPlayer.Tick(0.01f);
            StandInPlayer.Tick(0.01f);
            Assert.Equal(2, RecordsController.GetIntRecord(Record.ChestsOpened));
            Assert.Empty(ArtifactController.instance.GetAllArtifacts());

            // Seed 1 makes the 60 diamond openings repeat from run to run.
            ResourceManager.rand = new System.Random(1);
            for (int i = 0; i < 60; i++)
                chests.StartChestOpen(ChestSize.diamond, false, true);
            // The openings give between 1 and 20 artifacts and set the new-artifact flag, while
            // the beast's main ability quantity stays at 0.
            Assert.InRange(ArtifactController.instance.GetAllArtifacts().Count, 1, 20);
            Assert.True(ArtifactController.instance.hasNewArtifact);
            Assert.Equal(0, beast.Quantity);
        }
}
}
