/*
 * Exercises the mining loop through shared static game state: taps turn into picks and broken
 * blocks, tap adders and crits change the hit, equipment levels feed picks per second and idle
 * damage, and blocks pay for biomes, prestige prices and pickaxes. The constructor rebuilds the
 * state each test leans on: empty inventories, only Plain unlocked, Clay locked at level 0, no
 * picks, a seeded random, prestige 0 and stopped timers. With that in place the tests can run in
 * any order. Every test calls StartMining and moves time with StandInPlayer. Tests that change
 * balance definitions, prestige, pickaxe levels or the loaded balance put them back before they
 * return.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MiningTests : SceneTest
    {
        public MiningTests()
        {
            // New arrays of the same length zero every block count and relock every biome an
            // earlier test opened.
            GameData.activeBlockInventory = new ObscuredInt[GameData.activeBlockInventory.Length];
            GameData.biomesUnlocked = new ObscuredBool[GameData.biomesUnlocked.Length];
            // Plain stays open as the starting biome, so the biome tests can check Desert and Snow
            // from here.
            GameData.biomesUnlocked[(int)Biomes.Plain] = true;
            // Clay is locked and at level 0 so the pickaxe test sees unlocking fail with no clay,
            // then cost 75 clay (1000 down to 925).
            GameData.pickaxesUnlocked[(int)Pickaxe.Clay] = false;
            GameData.pickaxeLevels[(int)Pickaxe.Clay] = 0;
            GameData.ppsItemLevels.Clear();
            GameData.currentPicks = 0;
            // Wood is the pickaxe whose damage and crit chance the tap tests read.
            PickaxeController.SwitchPickaxe(Pickaxe.Wood);
            // A fixed seed makes random draws repeat from run to run.
            ResourceManager.rand = new System.Random(3);
            PrestigeController.Level = 0;
            // Biome costs are cleared to match prestige level 0, set just above.
            BiomeCosts.ClearData();
            // With idle income and pickaxe power stopped, picks come only from each test's own
            // steps, so exact counts such as taps times damage hold.
            foreach (string timer in new[] { "IdleIncome", "PickaxePower" }) TimerController.Stop(timer);
        }

        [Fact]
        public void TapsEarnPicksAndBreakTheBlockIntoTheInventory()
        {
            StartMining();
            Block first = BiomeController.CurrentBiome.currentBlock;
            // Taps needed is base health over damage, rounded up: 25 health at 10 damage takes
            // ceil(2.5) = 3 taps.
            int taps = (int)Math.Ceiling(first.BlockBaseHealth / Damage.CurrentDamage);

            for (int i = 0; i < taps; i++) Program.Tap();

            // Every tap earns picks equal to the damage, the breaking tap included.
            Assert.Equal(taps * Damage.CurrentDamage, GameData.currentPicks);
            Assert.Equal(1, (int)GameData.activeBlockInventory[(int)first.BlockType]);
            // The replacement block comes from Plain's definitions and starts at its full base
            // health.
            Assert.Contains(BiomeController.CurrentBiome.currentBlock.BlockType, GameBalance.gameBalance.BiomeDef[Biomes.Plain].Keys);
            Assert.Equal(BiomeController.CurrentBiome.currentBlock.BlockBaseHealth, BlockLevelManager.Instance.CurrentBlockHealth);
        }

        [Fact]
        public void TapAdderGivesDelayedExtraHitsAndACritDoublesTheHit()
        {
            StartMining();
            int extra = 0;
            // Counts swings so the extra hits from TapAdder can be seen apart from the tap itself.
            Action<double, string, bool, double> counted = (p, s, c, d) => extra++;
            GameData.SwingPickEvent += counted;
            StatController.UpdatePlayerStat(Stat.TapAdder, Stat.TapAdder, 2f);
            Program.Tap();
            // The extra hits arrive after a delay, so 0.3 s passes before they are counted.
            StandInPlayer.Advance(0.3f);
            StatController.RemoveStatModifier(Stat.TapAdder, Stat.TapAdder);
            GameData.SwingPickEvent -= counted;
            Assert.Equal(2, extra);
            // One tap plus two extra swings earns 3 times the damage.
            Assert.Equal(3 * Damage.CurrentDamage, GameData.currentPicks);

            var wood = GameBalance.gameBalance.PickaxeDef[Pickaxe.Wood];
            float chance = wood.critChance;
            // Crit chance 1 makes the next tap certain to crit. UpdateCurrentStats has to run for
            // Damage to read the changed definition, and again after it is restored.
            wood.critChance = 1f;
            Damage.UpdateCurrentStats();
            bool critical = false;
            Action<double, string, bool, double> seen = (p, s, c, d) => critical = c;
            GameData.TouchPickEvent += seen;
            double before = GameData.currentPicks;
            Program.Tap();
            GameData.TouchPickEvent -= seen;
            wood.critChance = chance;
            Damage.UpdateCurrentStats();
            Assert.True(critical);
            // A crit earns CritMultiplier times the damage: with a multiplier of 2 and damage 10,
            // one tap adds 20 picks.
            Assert.Equal(Damage.CritMultiplier * Damage.CurrentDamage, GameData.currentPicks - before);
        }

        [Fact]
        public void LevelledEquipmentProducesPicksEverySecond()
        {
            StartMining();
            GameData.ppsItemLevels["plainHelmet"] = 3;
            // updatePPS must run after the level change, or rawPPS keeps its old value.
            GameData.updatePPS();
            Assert.True(GameData.rawPPS > 0);

            double before = GameData.currentPicks;
            StandInPlayer.Advance(10f);
            // The lower bound of nine seconds' worth allows for one payment not yet made by the
            // end of the ten seconds.
            Assert.InRange(GameData.currentPicks - before, 9 * GameData.rawPPS, 10 * GameData.rawPPS);
        }

        [Fact]
        public void IdleDamageIsACappedShareOfTheAverageHealthAndNoneInSpecialBiomes()
        {
            StartMining();
            // With no equipment levels, idle damage is zero.
            IdleDamageController.RecalcIdleDamage();
            Assert.Equal(0d, IdleDamageController.currentIdleHitDamage);
            GameData.ppsItemLevels["plainSword"] = 1;
            IdleDamageController.RecalcIdleDamage();
            // The cap is 4% of the biome's average block health. An average of 1000 gives a cap of
            // 40, so an idle hit of 10 is a share of 0.25.
            double share = IdleDamageController.currentIdleHitDamage / (0.04 * BiomeController.CurrentBiome.AverageBlockHealth);
            Assert.InRange(share, 0.0001, 1.0);

            // A huge helmet level drives idle damage exactly onto the cap, compared to six decimal
            // places.
            GameData.ppsItemLevels["plainHelmet"] = 1000000;
            IdleDamageController.RecalcIdleDamage();
            Assert.Equal(0.04 * BiomeController.CurrentBiome.AverageBlockHealth, IdleDamageController.currentIdleHitDamage, 6);

            // Clover has to be unlocked before SetBiome can move there, and in it idle damage
            // drops to zero.
            GameData.biomesUnlocked[(int)Biomes.Clover] = true;
            BiomeController.SetBiome(Biomes.Clover);
            Assert.Equal(0d, IdleDamageController.currentIdleHitDamage);
        }

        [Fact]
        public void AfterAPrestigeTheNextBiomeCostsItsRaisedPrice()
        {
            StartMining();
            // TheEnd and the required pickaxe are unlocked so that ExecutePrestige goes through.
            GameData.biomesUnlocked[(int)Biomes.TheEnd] = true;
            Pickaxe required = PrestigeController.RequiredPickaxe();
            GameData.pickaxesUnlocked[(int)required] = true;
            try
            {
                PrestigeController.ExecutePrestige();
                Assert.Equal(1, PrestigeController.Level);
                // After one prestige, Desert costs more than its base cost in the balance.
                ItemCost cost = BiomeCosts.GetCost(Biomes.Desert);
                Assert.True(cost.cost > GameBalance.gameBalance.BiomeCost[Biomes.Desert].cost);
                // One block short of the raised cost fails. The last block makes the unlock
                // succeed and spends the whole cost, leaving zero.
                GameData.AddBlockToInventory(cost.currencyBlock, cost.cost - 1);
                Assert.False(BiomeController.UnlockBiome(Biomes.Desert));
                GameData.AddBlockToInventory(cost.currencyBlock, 1);
                Assert.True(BiomeController.UnlockBiome(Biomes.Desert));
                Assert.Equal(0, (int)GameData.activeBlockInventory[(int)cost.currencyBlock]);
            }
            finally
            {
                // The finally block restores prestige, cleared costs and the pickaxe lock even
                // when an assertion fails, since later tests read this static state.
                PrestigeController.Level = 0;
                BiomeCosts.ClearData();
                GameData.pickaxesUnlocked[(int)required] = false;
            }
        }

        [Fact]
        public void UnlockingTheNextBiomeSpendsItsCostAndSwitchingDrawsItsBlocks()
        {
            StartMining();
            Assert.False(BiomeController.UnlockBiome(Biomes.Desert));
            Assert.False(BiomeController.UnlockBiome(Biomes.Snow));
            // 250 dirt is still not enough for Snow.
            GameData.AddBlockToInventory(BlockIndex.Dirt, 250);
            Assert.False(BiomeController.UnlockBiome(Biomes.Snow));

            Assert.True(BiomeController.UnlockBiome(Biomes.Desert));
            // Desert took 200 of the 250 dirt.
            Assert.Equal(50, (int)GameData.activeBlockInventory[(int)BlockIndex.Dirt]);
            int changes = 0;
            Action counted = () => changes++;
            BiomeController.BiomeChange += counted;
            // SetBiome raises BiomeChange exactly once.
            BiomeController.SetBiome(Biomes.Desert);
            BiomeController.BiomeChange -= counted;

            Assert.Equal(1, changes);
            Assert.Equal(Biomes.Desert, BiomeController.CurrentBiome.biomeLocation);
            for (int i = 0; i < 5; i++)
            {
                Assert.Contains(BiomeController.CurrentBiome.currentBlock.BlockType, GameBalance.gameBalance.BiomeDef[Biomes.Desert].Keys);
                // Each BlockLevelHit(-1) brings up a further block, so five blocks in a row are
                // checked against Desert's definitions.
                BlockLevelManager.Instance.BlockLevelHit(-1);
            }
        }

        [Fact]
        public void PickaxesAreBoughtAndLevelledWithBlocksAndSwitchingChangesTheHit()
        {
            StartMining();
            Assert.False(PickaxeController.UnlockPickaxe(Pickaxe.Clay, false));
            Assert.False(PickaxeController.SwitchPickaxe(Pickaxe.Clay));
            GameData.AddBlockToInventory(BlockIndex.Clay, 1000);

            Assert.True(PickaxeController.UnlockPickaxe(Pickaxe.Clay, false));
            // Unlocking took 75 of the 1000 clay.
            Assert.Equal(925, (int)GameData.activeBlockInventory[(int)BlockIndex.Clay]);
            Assert.True(PickaxeController.SwitchPickaxe(Pickaxe.Clay));
            Program.Tap();
            // One tap with Clay at its unlocked level earns 15 picks.
            Assert.Equal(15d, GameData.currentPicks);

            int upgrades = 0;
            Action counted = () => upgrades++;
            PickaxeController.PickaxeUpgraded += counted;
            Assert.True(PickaxeController.UpgradePickaxe(Pickaxe.Clay));
            PickaxeController.PickaxeUpgraded -= counted;
            // Unlocking left Clay at level 1, and the one upgrade takes it to 2 while raising
            // PickaxeUpgraded once.
            Assert.Equal((2, 1), (PickaxeController.GetLevel(Pickaxe.Clay), upgrades));
            // The upgrade cost more than the 75 clay the unlock took, leaving less than 850.
            Assert.True((int)GameData.activeBlockInventory[(int)BlockIndex.Clay] < 925 - 75);
            Assert.True(Damage.CurrentDamage > 15d);
        }

        [Fact]
        public void PickaxePowerStartsOnAFullChargeLastsItsDurationAndEnds()
        {
            StartMining();
            // A power another test set off has cooled down.
            PickaxePowerController.SetState(PickaxePowerController.PowerState.Active);
            PickaxePowerController.ResetProgressionAndPower();
            StandInPlayer.Advance(31f);
            var states = new System.Collections.Generic.List<PickaxePowerController.PowerState>();
            Action<PickaxePowerController.PowerState> seen = states.Add;
            PickaxePowerController.PickaxePowerEvent += seen;

            // HitsToCharge touches fill the charge, and the power goes active on the last one.
            for (int i = 0; i < PickaxePowerController.HitsToCharge; i++) GameData.touchPick(0f);
            Assert.True(PickaxePowerController.IsActive);
            // Still active one second before BaseDuration, and over after one second past it.
            StandInPlayer.Advance(PickaxePowerController.BaseDuration - 1f);
            Assert.True(PickaxePowerController.IsActive);
            StandInPlayer.Advance(2f);
            PickaxePowerController.PickaxePowerEvent -= seen;

            Assert.False(PickaxePowerController.IsActive);
            // Exactly Active then End were raised, with no other state in between.
            Assert.Equal(new[] { PickaxePowerController.PowerState.Active, PickaxePowerController.PowerState.End }, states);
        }

        [Fact]
        public void TimeScaleHelperSlowsTimeOverTheDurationAndResetsIt()
        {
            StartMining();
            var helper = Add<TimeScaleHelper>();
            helper.MinTimeScale = 0.5f;
            // From 1 the time scale eases toward MinTimeScale: midway it sits between 0.5 and
            // 0.99, and after 1.1 s it rests at 0.5.
            helper.SetTimeScale(1f);
            StandInPlayer.Advance(0.5f);
            Assert.InRange(Time.timeScale, 0.5f, 0.99f);
            StandInPlayer.Advance(0.6f);
            Assert.Equal(0.5f, Time.timeScale);
            // ResetTimeScale puts it back to 1 at once, with no easing.
            helper.ResetTimeScale();
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void TheCameraShakesDuringThePickaxePowerAndFollowsTheScreenShape()
        {
            var cam = Add<cameraAnimation>();
            StartMining();
            // SetShake(true) stands for the power being on, and after half a second the camera has
            // rolled away from zero.
            Add<PickaxePowerCameraShakeHelper>().SetShake(true);
            StandInPlayer.Advance(0.5f);
            Assert.NotEqual(0f, cam.transform.localEulerAngles.z);

            // The position is taken from one tick at landscape size. The portrait size set after
            // it has no tick, so x still holds the landscape offset.
            Screen.width = 1920; Screen.height = 1080;
            StandInPlayer.Tick(0.01f);
            Screen.width = 1080; Screen.height = 1920;
            Assert.Equal(GUIextensions.CamXOffsets[GUIextensions.AspectRatio.Landscape], cam.transform.position.x);
        }

        [Fact]
        public void ThePickaxeLooksFollowItsLevelRoundByRound()
        {
            StartMining();
            var objects = Add<PickaxeLevelGameObjectHelper>();
            var first = new GameObject("level1");
            var second = new GameObject("level2");
            objects.LevelGameObjectDefinitions.Add(new PickaxeLevelGameObjectHelper.LevelToGameObject { Level = 1, GameObjectInstance = first });
            objects.LevelGameObjectDefinitions.Add(new PickaxeLevelGameObjectHelper.LevelToGameObject { Level = 2, GameObjectInstance = second });
            var textures = Add<PickaxeLevelMaterialHelper>();
            textures.MaterialInstance = new Material((Shader)null);
            textures.LevelTextures.Add(new Texture2D(1, 1) { name = "t1" });
            textures.LevelTextures.Add(new Texture2D(1, 1) { name = "t2" });
            StandInPlayer.Tick(0.01f);
            // At level 1 only the first object shows, and Wood has no glow yet.
            Assert.True(first.activeSelf && !second.activeSelf);
            Assert.False(PickaxeController.HasGlow(Pickaxe.Wood));

            GameData.AddBlockToInventory(BlockIndex.Wood, 100000);
            // GlowLevels + 1 upgrades take Wood from level 1 to GlowLevels + 2: with GlowLevels 3,
            // four upgrades take it from 1 to 5.
            for (int level = 1; level < PickaxeController.GlowLevels + 2; level++) Assert.True(PickaxeController.UpgradePickaxe(Pickaxe.Wood));

            Assert.True(second.activeSelf && !first.activeSelf);
            Assert.Equal("t2", textures.MaterialInstance.mainTexture.name);
            Assert.True(PickaxeController.HasGlow(Pickaxe.Wood));
            // The constructor sets only Clay's level, so Wood is put back to level 1 here for
            // later tests.
            GameData.pickaxeLevels[(int)Pickaxe.Wood] = 1;
        }

        [Fact]
        public void ALocalBalanceIsTakenOnlyWhenItsHashAndVersionHold()
        {
            GameBalance builtIn = GameBalance.gameBalance;
            var local = new GameBalance();
            local.AutoPickTime = 0.5f;
            // The hash is stamped over the current contents, so any later edit to the JSON no
            // longer matches it.
            local.SetHashAndVersion();
            string path = Path.Combine(GameData.StoragePath, "gb.json");
            string json = GameBalance.SerializeGameBalanceToString(local);

            // Changing 0.5 to 0.25 leaves the stored hash stale, so the load during StartMining
            // keeps the built-in balance.
            File.WriteAllText(path, json.Replace("0.5", "0.25"));
            StartMining();
            Assert.Same(builtIn, GameBalance.gameBalance);

            File.WriteAllText(path, json);
            // The untouched JSON passes the check and replaces the balance.
            GameBalance.CheckLocalBalance();
            Assert.NotSame(builtIn, GameBalance.gameBalance);
            Assert.Equal(0.5f, GameBalance.gameBalance.AutoPickTime);
            // The built-in balance goes back for the tests that follow.
            GameBalance.gameBalance = builtIn;
        }
    }
}
