/*
 * Exercises the crafting-side systems. These are furnace crafts with recipe discounts, timed
 * completion, the ad boost, refresh and cancel, and the furnace ingredient widget. The tests also
 * cover fishing-rod upgrades, fish draws and wait time, overheat pushing a block into the mine,
 * the block enchant and its sparkle, and the block discovery popup. Inventory, rod levels, furnace
 * state, season and stats are static, so the constructor resets each of them, empties the block
 * stack and clears the Source1 and Badge modifiers before every test. Time-based results are read
 * after StandInPlayer advances the frame loop, and the mining tests first call StartMining from
 * SceneTest.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Furnace, fishing, overheat and the block enchant.</summary>
    public class CraftingTests : SceneTest
    {
        public CraftingTests()
        {
            GameData.activeBlockInventory = new ObscuredInt[GameData.activeBlockInventory.Length];
            GameData.fishRodLevelArray = new int[GameData.fishRodLevelArray.Length];
            GameData.isBlockBreakDisabled = false;
            FurnaceController.FurnaceActive = false;
            FurnaceController.CraftQueueSize = FurnaceController.CraftQueueTotalSize = 0;
            EventController.ACTIVE_SEASON = SpecialEvent.None;
            foreach (StatAdderHelper.StatAdderHelperSources origin in new[] { StatAdderHelper.StatAdderHelperSources.Source1, StatAdderHelper.StatAdderHelperSources.Badge })
                StatController.RemoveAllStatModifiersForOrigin(origin);
            // Empties the block stack, so a block pushed in one test, such as the overheat
            // Obsidian, does not become the current block in the next.
            BlockLevelManager.ClearBlockStack(false);
        }

        /// <summary>
        /// Returns a block's count from its ObscuredInt slot as a plain int.
        /// </summary>
        static int Have(BlockIndex block)
        {
            return GameData.activeBlockInventory[(int)block];
        }

        [Fact]
        public void CraftTakesDiscountedIngredientsAndAddsTheBlockWhenItsTimeHasRun()
        {
            FurnaceController furnace = Add<FurnaceController>();
            GameData.activeBlockInventory[(int)BlockIndex.Sand] = 40;
            GameData.activeBlockInventory[(int)BlockIndex.Coal] = 5;
            // The 15% recipe discount is added under the Badge origin, which the constructor
            // clears before the next test.
            StatController.UpdatePlayerStat(Stat.FurnaceRecipeDiscount, StatAdderHelper.StatAdderHelperSources.Badge, 15f);

            Assert.True(furnace.StartCraft(BlockIndex.Glass, 3));

            // 3 crafts of 10 sand: 30, 15% off floored is 4, so 26; 3 coal: 0.45 floors to no discount.
            Assert.Equal(14, Have(BlockIndex.Sand));
            Assert.Equal(2, Have(BlockIndex.Coal));
            // Starting a craft turns the furnace on and queues one entry per craft asked for.
            Assert.True(FurnaceController.FurnaceActive);
            Assert.Equal(3, FurnaceController.CraftQueueSize);

            // No Glass has been added after 29 s, but one has by 30.5 s, so one craft takes
            // between the two. The next craft then starts with 28 to 30 s left.
            StandInPlayer.Advance(29f);
            Assert.Equal(0, Have(BlockIndex.Glass));
            StandInPlayer.Advance(1.5f);
            Assert.Equal(1, Have(BlockIndex.Glass));
            Assert.Equal(2, FurnaceController.CraftQueueSize);
            Assert.InRange(furnace.CurrentOperation.RemainingCraftTime, 28f, 30f);
        }

        [Fact]
        public void CraftIsRefusedWithoutEnoughIngredients()
        {
            FurnaceController furnace = Add<FurnaceController>();
            GameData.activeBlockInventory[(int)BlockIndex.Sand] = 9;
            GameData.activeBlockInventory[(int)BlockIndex.Coal] = 5;

            // 9 Sand is one short of the 10 a Glass craft needs. Dirt is refused as well, and
            // neither attempt takes anything or starts the furnace.
            Assert.False(furnace.StartCraft(BlockIndex.Glass, 1));
            Assert.False(furnace.StartCraft(BlockIndex.Dirt, 1));

            Assert.Equal(9, Have(BlockIndex.Sand));
            Assert.Equal(5, Have(BlockIndex.Coal));
            Assert.False(FurnaceController.FurnaceActive);
        }

        [Fact]
        public void RefreshCurrentCraftCompletesItAtOnceAndTheLastCraftStopsTheFurnace()
        {
            FurnaceController furnace = Add<FurnaceController>();
            FurnaceHelper helper = Add<FurnaceHelper>();
            GameData.activeBlockInventory[(int)BlockIndex.Sand] = 20;
            GameData.activeBlockInventory[(int)BlockIndex.Coal] = 2;
            furnace.StartCraft(BlockIndex.Glass, 2);

            // RefreshCurrentCraft finishes the running craft at once and adds its Glass. The
            // furnace stays on while another craft is queued and turns off, with an empty queue,
            // after the last one.
            helper.RefreshCurrentCraft();
            Assert.Equal(1, Have(BlockIndex.Glass));
            Assert.True(FurnaceController.FurnaceActive);

            helper.RefreshCurrentCraft();
            Assert.Equal(2, Have(BlockIndex.Glass));
            Assert.False(FurnaceController.FurnaceActive);
            Assert.Equal(0, FurnaceController.CraftQueueSize);
        }

        [Fact]
        public void CancelReturnsTheIngredientsOfTheCraftsNotCompleted()
        {
            FurnaceController furnace = Add<FurnaceController>();
            GameData.activeBlockInventory[(int)BlockIndex.Netherrack] = 30;
            GameData.activeBlockInventory[(int)BlockIndex.Coal] = 6;
            // Three Netherbrick crafts take 30 Netherrack and 6 Coal, 10 and 2 for each. One is
            // completed, so cancelling returns 20 and 4 for the other two and keeps the one
            // Netherbrick.
            furnace.StartCraft(BlockIndex.Netherbrick, 3);
            furnace.CompleteCurrentOperation(1);

            furnace.CancelOps();

            Assert.Equal(20, Have(BlockIndex.Netherrack));
            Assert.Equal(4, Have(BlockIndex.Coal));
            Assert.Equal(1, Have(BlockIndex.Netherbrick));
            Assert.False(FurnaceController.FurnaceActive);
        }

        [Fact]
        public void AdBoostRunsCraftsFasterUntilItEnds()
        {
            FurnaceController furnace = Add<FurnaceController>();
            GameData.activeBlockInventory[(int)BlockIndex.Sand] = 10;
            GameData.activeBlockInventory[(int)BlockIndex.Coal] = 1;
            // Sets double speed for a boost that lasts 10 s.
            furnace.BoostLevel = FurnaceBoostLevel.x2;
            furnace.AdBoostDurationSec = 10;
            furnace.StartCraft(BlockIndex.Glass, 1);

            // 10 s at double speed count 20; the last 10 s of the recipe then run at normal speed.
            StandInPlayer.Advance(15f);
            // By 15 s the boost has run its 10 s and is reset to None. With 25 of the recipe's 30
            // s counted there is no Glass yet, and 5.5 s more passes 30.
            Assert.Equal(FurnaceBoostLevel.None, furnace.BoostLevel);
            Assert.Equal(0, Have(BlockIndex.Glass));
            StandInPlayer.Advance(5.5f);
            Assert.Equal(1, Have(BlockIndex.Glass));
        }

        [Fact]
        public void IngredientWidgetShowsTheDiscountedNeedAndWhatIsOwned()
        {
            FurnaceIngredientWidget widget = Add<FurnaceIngredientWidget>();
            widget.resourceImage = Add<UnityEngine.UI.Image>();
            widget.resourceCount = Add<TMPro.TextMeshProUGUI>();
            StatController.UpdatePlayerStat(Stat.FurnaceRecipeDiscount, StatAdderHelper.StatAdderHelperSources.Badge, 15f);
            GameData.activeBlockInventory[(int)BlockIndex.Sand] = 20;

            // The need shown is the discounted total for 3 crafts, the same 26 as in the furnace
            // test, so 20 owned reads 20/26.
            widget.SetRecipe(new FurnaceRecipeComponent { block = BlockIndex.Sand, number = 10 }, 3);
            Assert.Equal("20/26", widget.resourceCount.text);

            // Once the owned 26 meets the need, the text shows only the count after a tick.
            GameData.AddBlockToInventory(BlockIndex.Sand, 6, false);
            StandInPlayer.Tick(0.01f);
            Assert.Equal("26", widget.resourceCount.text);
        }

        [Fact]
        public void UpgradePartRaisesTheLevelAndTheCostGrowsWithIt()
        {
            AquaticController aquatic = Add<AquaticController>();
            int upgrades = RecordsController.GetIntRecord(Record.AquaticRodPartsUpgraded);
            bool raised = false;
            aquatic.OnFishingRodPartUpgraded += () => raised = true;

            // A Rod at level 0 costs 20. Two upgrades take it to level 2, add 2 to
            // AquaticRodPartsUpgraded and raise OnFishingRodPartUpgraded.
            Assert.Equal(20, aquatic.GetCostForPartAndLevel(AquaticController.FishRodPart.Rod, 0));
            aquatic.UpgradePart(AquaticController.FishRodPart.Rod);
            aquatic.UpgradePart(AquaticController.FishRodPart.Rod);

            Assert.Equal(2, aquatic.GetLevelOfPart(AquaticController.FishRodPart.Rod));
            // 20 × 1.15² = 26.45, truncated; the level is capped at maxRodLevelCalculation.
            Assert.Equal(26, aquatic.GetCostForPartAndLevel(AquaticController.FishRodPart.Rod, 2));
            // The Hook costs at levels 100 and 500 are equal, since the level used in the cost
            // stops growing.
            Assert.Equal(aquatic.GetCostForPartAndLevel(AquaticController.FishRodPart.Hook, 100), aquatic.GetCostForPartAndLevel(AquaticController.FishRodPart.Hook, 500));
            Assert.Equal(upgrades + 2, RecordsController.GetIntRecord(Record.AquaticRodPartsUpgraded));
            Assert.True(raised);
        }

        [Fact]
        public void RandomFishIsADroppableFishWithItsXp()
        {
            AquaticController aquatic = Add<AquaticController>();
            for (int i = 0; i < 30; i++)
            {
                AquaticController.FishReward reward = aquatic.GetRandomFishReward(Record.AquaticRodPartsUpgraded);
                // A new rod (total level 0) only reaches the fish that need no level.
                Assert.Contains(reward.fishBlock, new[] { BlockIndex.FishCod, BlockIndex.FishSalmon });
                // Every one of the 30 draws earns between 47 and 51 xp.
                Assert.InRange(reward.FishExpEarned, 47, 51);
            }

            // In the NetherAquatic season with the Hook at level 10, 60 draws must include
            // EyelessTunaFish and never FishCod.
            EventController.ACTIVE_SEASON = SpecialEvent.NetherAquatic;
            GameData.fishRodLevelArray[(int)AquaticController.FishRodPart.Hook] = 10;
            var drawn = Enumerable.Range(0, 60).Select(i => aquatic.GetRandomFishReward(Record.AquaticRodPartsUpgraded).fishBlock).ToList();
            Assert.Contains(BlockIndex.EyelessTunaFish, drawn);
            Assert.DoesNotContain(BlockIndex.FishCod, drawn);
        }

        [Fact]
        public void SecondsToWaitShrinkWithTheSpeedPartToOne()
        {
            AquaticController aquatic = Add<AquaticController>();
            // The wait is 30 s at Speed level 0 and 18 s at level 12, one second less per level.
            // At 45 that would drop below zero, so it holds at 1.
            Assert.Equal(30, aquatic.GetSecondsToWait());
            GameData.fishRodLevelArray[(int)AquaticController.FishRodPart.Speed] = 12;
            Assert.Equal(18, aquatic.GetSecondsToWait());
            GameData.fishRodLevelArray[(int)AquaticController.FishRodPart.Speed] = 45;
            Assert.Equal(1, aquatic.GetSecondsToWait());
        }

        [Fact]
        public void OverheatPushesItsBlockOnEachQualifyingBreak()
        {
            StartMining();
            OverheatHelper overheat = Add<OverheatHelper>();
            overheat.blockDataToSpawn = ScriptableObject.CreateInstance<BlockData>();
            overheat.blockDataToSpawn.BlockType = BlockIndex.Obsidian;
            overheat.shouldCheckForOverheat = true;
            // Overheat is checked against a range of 50 to 100.
            overheat.range = new IntRange { Min = 50, Max = 100 };

            overheat.StartCheckForBlockBreak();
            // With 10 Overheat a break pushes no Obsidian, and at 60 the next current block is
            // Obsidian.
            StatController.UpdatePlayerStat(Stat.Overheat, StatAdderHelper.StatAdderHelperSources.Badge, 10f);
            BlockLevelManager.Instance.BlockLevelHit(-1);
            Assert.NotEqual(BlockIndex.Obsidian, BiomeController.CurrentBiome.currentBlock.BlockType);

            StatController.UpdatePlayerStat(Stat.Overheat, StatAdderHelper.StatAdderHelperSources.Badge, 60f);
            BlockLevelManager.Instance.BlockLevelHit(-1);
            Assert.Equal(BlockIndex.Obsidian, BiomeController.CurrentBiome.currentBlock.BlockType);

            overheat.EndCheckForBlockBreak();
            // After EndCheckForBlockBreak, the first hit breaks the Obsidian pushed earlier and
            // the second shows that no new one is pushed.
            BlockLevelManager.Instance.BlockLevelHit(-1);
            BlockLevelManager.Instance.BlockLevelHit(-1);
            Assert.NotEqual(BlockIndex.Obsidian, BiomeController.CurrentBiome.currentBlock.BlockType);
        }

        [Fact]
        public void BlockEnchantGivesExtraBlocksPerBreakWhileItsEffectLives()
        {
            StartMining();
            GameObject prefab = (GameObject)Resources.Load("Abilities/EnchantSpell/EnchantEffect");
            // Adds EnchantSpellInit to the loaded prefab when it lacks one, so the effect made
            // from it carries the component the test later finds and destroys.
            if (prefab.GetComponent<EnchantSpellInit>() == null)
                prefab.AddComponent<EnchantSpellInit>();
            BlockEnchantHelper helper = Add<BlockEnchantHelper>();
            helper.amountOfBlocksToAdd = 2;

            helper.WhenActivated();
            // The block type is read before the hit because a break changes the current block. One
            // hit gives the usual 1 plus the 2 extra, so 3.
            BlockIndex broken = BiomeController.CurrentBiome.currentBlock.BlockType;
            int before = Have(broken);
            BlockLevelManager.Instance.BlockLevelHit(-1);
            Assert.Equal(before + 3, Have(broken));

            // The effect objects are destroyed and a tick is run, since Unity destroys at frame
            // end. Once the effect is gone, BlockAdder is back to 0.
            foreach (EnchantSpellInit effect in Object.FindObjectsOfType<EnchantSpellInit>())
                Object.Destroy(effect.gameObject);
            StandInPlayer.Tick(0.01f);
            Assert.Equal(0f, StatController.CalculatedStats[Stat.BlockAdder]);
        }
    
        [Fact]
        public void BrokenBlockPiecesSparkleOnlyWhileTheEnchantSpellIsInUse()
        {
            StartMining();
            // ResetAll clears ability state left by other tests. Before EnchantSpell is unlocked
            // and activated the animation spawns no sparkle under the spot, and afterwards it
            // spawns one.
            AbilityController.ResetAll();
            BlockBreakEffect effect = Add<BlockBreakEffect>();
            effect.ParticleSystemEnchantToSpawn = new GameObject("EnchantSparkle");
            Transform spot = new GameObject("EnchantSpot").transform;
            effect.enchantPositionTransforms = new System.Collections.Generic.List<Transform> { spot };

            effect.startAnimation();
            Assert.Equal(0, spot.childCount);

            Ability enchant = AbilityController.AbilityCollection[AbilityType.EnchantSpell];
            enchant.UnlockAbility();
            Assert.True(enchant.ActivateAbility());
            effect.startAnimation();
            Assert.Equal(1, spot.childCount);
        }

        // Block discovery
        [Fact]
        public void ChoosingABlockInTheDiscoveryPopupDiscoversItOnceAndClosesThePopup()
        {
            Program.BuildScene();
            // Discovery progress starts at 12 and the last proc time at DateTime.MinValue. The
            // asserts below check that both change after a block is chosen.
            DiscoveryController.discoveryBlockProgress = 12;
            DiscoveryController.discoveryLastProcTime = System.DateTime.MinValue;
            BiomeController.SetBiome(Biomes.Plain);
            StandInPlayer.Tick(0.01f);

            // OnPlayerDiscovery opens the popup, and its first widget offers a block from the
            // Plain biome definition.
            DiscoveryController.OnPlayerDiscovery();
            UIBlockDiscoveryPopup popup = UIScreenManager.Instance.GetActiveScreenComponent<UIBlockDiscoveryPopup>();
            Assert.Contains(popup.widgets[0].targetBlock, GameBalance.gameBalance.BiomeDef[Biomes.Plain].Keys);
            // SetBlocks with two blocks fills two widgets with each block's local name and icon
            // and hides the third. Nothing is selected yet.
            popup.SetBlocks(new[] { BlockIndex.Glass, BlockIndex.Coal });
            Assert.Equal(BlockIndex.Coal.GetLocalString(), popup.widgets[1].titleText.text);
            Assert.Same(BlockLevelManager.BlockDataDict[BlockIndex.Coal].Icon, popup.widgets[1].icon.sprite);
            Assert.False(popup.widgets[2].gameObject.activeSelf);
            Assert.Null(popup.SelectedBlock);

            // Only the first choice counts. Coal is chosen and added once, the later pick of
            // widget 0 adds no Glass, progress goes from 12 to 13 and the proc time is set to
            // about now.
            popup.widgets[1].OnSelectBlockDiscovery();
            popup.widgets[0].OnSelectBlockDiscovery();
            Assert.Equal(BlockIndex.Coal, popup.SelectedBlock);
            Assert.Equal(1, Have(BlockIndex.Coal));
            Assert.Equal(0, Have(BlockIndex.Glass));
            Assert.Equal(13, DiscoveryController.discoveryBlockProgress);
            Assert.True(DiscoveryController.discoveryLastProcTime > System.DateTime.UtcNow.AddMinutes(-1));
            // The popup is still the active screen 0.1 s after the choice, and the root is active
            // again after 1 s more.
            StandInPlayer.Tick(0.1f);
            Assert.Equal(DiscoveryController.PopupScreenName, UIScreenManager.Instance.GetActiveScreenName());
            StandInPlayer.Advance(1f);
            Assert.Equal(UIScreenManager.RootScreenName, UIScreenManager.Instance.GetActiveScreenName());
        }
}
}
