/*
 * Runs mobs in the started scene, moved forward by StandInPlayer, and checks results through
 * records, inventories and controller events. The helpers clear the screen, summon a mob and find
 * its object, then tap it with mouse input aimed through the main camera, so a test plays the way
 * a player would. Stat changes go under a private TestOrigin, which lets the constructor and
 * Dispose strip them all in one call. The shared game state is static, so Dispose also resets
 * abilities, biome, pickaxe, Fire's unlock and the mob timer. Most tests that hook events or
 * change balance values undo them in finally blocks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mobs: the roll, taps, defeat and failure, the Iron chain, the abilities and the chats.</summary>
    public class MobTests : SceneTest, System.IDisposable
    {
        /// <summary>
        /// Every stat modifier a test adds uses this origin, so one call removes them all.
        /// </summary>
        enum TestOrigin { Test }

        public MobTests()
        {
            // Each test starts with no test stat modifiers, whatever ran before it.
            StatController.RemoveAllStatModifiersForOrigin(TestOrigin.Test);
            // A fixed seed makes mob rolls and draws repeat from run to run.
            ResourceManager.rand = new System.Random(1);
            AbilityController.ResetAll();
            // A special HUD state stops mob rolls, as one test below checks, so the idle reward
            // state is turned off first.
            mainGUI.ToggleGUIState(mainGUI.GUIState.IdleReward, false);
            ResourceManager.PopupViewController = new PopupViewController();
        }

        /// <summary>Drops what the tests left in the static state: their stats, the abilities, the biome.</summary>
        public new void Dispose()
        {
            // Modifiers, abilities, biome and pickaxe go back to the start the tests expect, Plain
            // and Wood included.
            StatController.RemoveAllStatModifiersForOrigin(TestOrigin.Test);
            AbilityController.ResetAll();
            BiomeController.SetBiome(Biomes.Plain);
            PickaxeController.SwitchPickaxe(Pickaxe.Wood);
            // Fire is locked again after the weak-against test unlocks it.
            GameData.pickaxesUnlocked[(int)Pickaxe.Fire] = false;
            // Stopping the mob timer keeps a roll from firing into the next test.
            TimerController.Stop("MobController");
            // The base Dispose is hidden by new, so it is called here once the mob state has been
            // reset.
            base.Dispose();
        }

        static ChatBoxData Chat(string name)
        {
            // A bare chat asset whose name is the only thing the tests compare, read back through
            // ChatBoxController.CurrentChat.
            ChatBoxData chat = ScriptableObject.CreateInstance<ChatBoxData>();
            chat.name = name;
            return chat;
        }

        [Fact]
        public void ChatBoxHelperPlaysAChatByName()
        {
            ChatBoxHelper helper = Add<ChatBoxHelper>();

            helper.StartChat("MinerGreeting");

            Assert.Equal("MinerGreeting", ChatBoxController.CurrentChat.name);
        }

        [Fact]
        public void WeightedChatFollowsLuck()
        {
            ChatBoxHelper helper = Add<ChatBoxHelper>();
            // Plain weighs 0 at any luck, so any draw at all must pick Lucky.
            helper.WeightedChatBoxes = new List<ChatBoxHelper.WeightedChatBox>
            {
                new ChatBoxHelper.WeightedChatBox { BaseWeight = 0, LuckWeight = 0, ChatBoxDataObject = Chat("Plain") },
                new ChatBoxHelper.WeightedChatBox { BaseWeight = 0, LuckWeight = 1, ChatBoxDataObject = Chat("Lucky") },
            };
            StatController.UpdatePlayerStat(Stat.Luck, TestOrigin.Test, 5f);

            helper.StartWeightedChat();

            // With no luck the lucky chat would weigh 0; Luck 5 makes it the only one that can be drawn.
            Assert.Equal("Lucky", ChatBoxController.CurrentChat.name);
        }

        /// <summary>The host's scene, started, with no mob on screen.</summary>
        static MobControllerNew MobScene()
        {
            StartMining();
            // Mobs StartMining may have put on screen are removed, and one frame at 30 fps lets
            // the clearing take effect.
            MobControllerNew.ClearAllMobs();
            StandInPlayer.Tick(1f / 30f);
            return MobControllerNew.Instance;
        }

        static MobGameObject[] Mobs()
        {
            // Only objects that carry mob data count. Inactive or unset ones of the type are left
            // out.
            return Object.FindObjectsOfType<MobGameObject>().Where(m => m.MobDataToUse != null).ToArray();
        }

        static MobGameObject Summon(MobType type)
        {
            MobControllerNew.SummonMob(type, 1, true);
            // One second lets the mob come onto the screen. Single then throws if there is no mob
            // of that type, or more than one.
            StandInPlayer.Advance(1f);
            return Mobs().Single(m => m.MobDataToUse.MobType == type);
        }

        /// <summary>A press of the mouse on the mob, and its release a few frames later.</summary>
        static void TapOn(MobGameObject mob)
        {
            Camera camera = CameraController.GetCameraOfType(CameraController.CameraType.Main);
            // The mouse goes to the mob's screen point through the main camera, so the press lands
            // on its collider.
            Input.SetMousePosition(camera.WorldToScreenPoint(mob.transform.position));
            Input.Press(KeyCode.Mouse0);
            StandInPlayer.Tick(1f / 30f);
            Input.Release(KeyCode.Mouse0);
            // The 0.15 s after the release lets the hit resolve before the caller checks anything.
            StandInPlayer.Advance(0.15f);
        }

        /// <summary>Taps the mob until it is gone, waiting for each new wave to come back in.</summary>
        static void Defeat(MobGameObject mob)
        {
            // The loop stops at 40 taps, so a mob that never falls ends the test instead of
            // hanging. Unity's equality makes mob != null false once the object is destroyed.
            for (int i = 0; i < 40 && mob != null; i++)
            {
                TapOn(mob);
                // A disabled collider marks a mob between waves, when taps cannot land, so the
                // loop waits 1.2 s.
                if (mob != null && !mob.thisCollider.enabled)
                    StandInPlayer.Advance(1.2f);
            }
            // A last frame lets the defeat finish before the caller reads records or screens.
            StandInPlayer.Tick(1f / 30f);
        }

        [Fact]
        public void MobRollOnItsTimerSummonsAMobOfTheBiome()
        {
            MobScene();
            GameObject summoned = null;
            // Only the first summoned mob is kept, even if the roll brings more.
            System.Action<GameObject> onSummoned = mob => summoned = summoned ?? mob;
            MobControllerNew.OnMobSummoned += onSummoned;
            // A MobSpawn of 100 is added so the roll on the timer summons.
            StatController.UpdatePlayerStat(Stat.MobSpawn, TestOrigin.Test, 100f);
            try
            {
                // One second past the roll interval gives the timer room to fire.
                StandInPlayer.Advance(GameBalance.gameBalance.mobRollInterval + 1f);
            }
            finally
            {
                MobControllerNew.OnMobSummoned -= onSummoned;
            }

            Assert.NotNull(summoned);
            MobData data = summoned.GetComponent<MobGameObject>().MobDataToUse;
            // The mob has to belong to Plain; the chest creep is accepted without that tie.
            Assert.True(data.BiomeAffinities.Contains(Biomes.Plain) || data.MobType == MobType.CreepChest);
            Assert.True(MobControllerNew.IsMobActive());
        }

        [Fact]
        public void WithAnEmptyChestSlotTheRollMaySummonTheChestCreep()
        {
            MobScene();
            // The chest controller supplies the empty slot. With ChestMobSpawn also at 100, the
            // only mob the roll brings is the chest creep.
            Add<ChestController>();
            StatController.UpdatePlayerStat(Stat.MobSpawn, TestOrigin.Test, 100f);
            StatController.UpdatePlayerStat(Stat.ChestMobSpawn, TestOrigin.Test, 100f);

            StandInPlayer.Advance(GameBalance.gameBalance.mobRollInterval + 1f);

            Assert.Equal(new[] { MobType.CreepChest }, Mobs().Select(m => m.MobDataToUse.MobType).ToArray());
        }

        [Fact]
        public void TappingTheChestCreepDownGivesAChestAndShowsItFound()
        {
            MobScene();
            MobGameObject creep = Summon(MobType.CreepChest);
            int wins = RecordsController.GetIntRecord(Record.MobCreepChestWins);

            Defeat(creep);

            // Exactly one chest has left the closed state, the one the creep gave, and the
            // discover screen shows its size.
            ChestController.Chest found = ChestController.instance.chests.Single(c => c.chestState != ChestState.closed);
            Assert.Equal(UIChestDiscoverAnimation.PrefabScreenName, UIScreenManager.Instance.GetActiveScreenName());
            Assert.Equal(found.chestSize, UIScreenManager.Instance.GetScreenComponent<UIChestDiscoverAnimation>().chestSize);
            Assert.Equal(wins + 1, RecordsController.GetIntRecord(Record.MobCreepChestWins));
        }

        [Fact]
        public void WhileTheBuffOfAnOcelotTappedDownLastsEveryTapIsCritical()
        {
            MobScene();
            var wood = GameBalance.gameBalance.PickaxeDef[Pickaxe.Wood];
            float chance = wood.critChance;
            // With Wood's crit chance at 0, any crit seen can only come from the ocelot buff.
            wood.critChance = 0f;
            Damage.UpdateCurrentStats();
            bool critical = false;
            System.Action<double, string, bool, double> seen = (p, s, c, d) => critical = c;
            GameData.TouchPickEvent += seen;
            try
            {
                Defeat(Summon(MobType.Ocelot));
                double before = GameData.currentPicks;
                Program.Tap();
                Assert.True(critical);
                Assert.Equal(Damage.CritMultiplier * Damage.CurrentDamage, GameData.currentPicks - before);

                // Once OcelotCritDuration is over, the buff has ended and a tap earns plain
                // damage.
                StandInPlayer.Advance(OcelotActivated.OcelotCritDuration + 1f);
                before = GameData.currentPicks;
                Program.Tap();
                Assert.False(critical);
                Assert.Equal(Damage.CurrentDamage, GameData.currentPicks - before);
            }
            finally
            {
                GameData.TouchPickEvent -= seen;
                wood.critChance = chance;
                Damage.UpdateCurrentStats();
            }
        }

        [Fact]
        public void NoMobIsRolledWhileTheHudIsInASpecialState()
        {
            MobScene();
            StatController.UpdatePlayerStat(Stat.MobSpawn, TestOrigin.Test, 100f);
            mainGUI.ToggleGUIState(mainGUI.GUIState.IdleReward, true);
            try
            {
                StandInPlayer.Advance(GameBalance.gameBalance.mobRollInterval + 1f);
            }
            finally
            {
                // The finally block turns the state off again even if the wait throws, so later
                // tests can roll.
                mainGUI.ToggleGUIState(mainGUI.GUIState.IdleReward, false);
            }

            Assert.False(MobControllerNew.IsMobActive());
        }

        [Fact]
        public void LuckShiftsTheMobWeights()
        {
            MobScene();
            // The first mob with a luck weight that is not event-only, so its weight can rise with
            // luck.
            MobData lucky = Fentetix.ScriptableSingleton<MobManagerData>.Instance.mobDataList.First(d => d.BaseMobLuckWeight > 0 && !d.AvailableDuringEventOnly);
            int before = MobControllerNew.GetAllMobData()[lucky.MobType].CurrentMobWeight;

            StatController.UpdatePlayerStat(Stat.Luck, TestOrigin.Test, 10f);

            // Current weight is base plus luck times luck weight, truncated to int: base 10, luck
            // 10 and luck weight 0.5 give 15. The luck is the calculated total, not only the 10
            // added.
            Assert.Equal((int)(lucky.BaseMobWeight + StatController.CalculatedStats[Stat.Luck] * lucky.BaseMobLuckWeight), MobControllerNew.GetAllMobData()[lucky.MobType].CurrentMobWeight);
            Assert.True(MobControllerNew.GetAllMobData()[lucky.MobType].CurrentMobWeight > before);
        }

        [Fact]
        public void EventMobsWeighNothingOutOfTheirSeason()
        {
            MobScene();
            MobData eventMob = Fentetix.ScriptableSingleton<MobManagerData>.Instance.mobDataList.First(d => d.AvailableDuringEventOnly);

            // With no season set, an event-only mob weighs 0.
            Assert.Equal(0, MobControllerNew.GetAllMobData()[eventMob.MobType].CurrentMobWeight);
        }

        [Fact]
        public void InItsSeasonAnEventMobTakesThePlaceOfTheOneItReplaces()
        {
            MobScene();
            // Harvest is set only around GetAllMobData and reset in finally. The returned weights
            // were computed while it was set.
            EventController.ACTIVE_SEASON = SpecialEvent.Harvest;
            Dictionary<MobType, MobData> mobs;
            try
            {
                mobs = MobControllerNew.GetAllMobData();
            }
            finally
            {
                EventController.ACTIVE_SEASON = SpecialEvent.None;
            }

            // In Harvest the plain creep weighs 0 and the turkey creep takes its full base weight.
            Assert.Equal(0, mobs[MobType.Creep].CurrentMobWeight);
            Assert.Equal(mobs[MobType.CreepTurkey].BaseMobWeight, mobs[MobType.CreepTurkey].CurrentMobWeight);
            Assert.True(mobs[MobType.CreepTurkey].CurrentMobWeight > 0);
        }

        [Fact]
        public void TappingACreepDownDefeatsItAndDropsItsBlocks()
        {
            MobScene();
            int wins = RecordsController.GetIntRecord(Record.MobCreepWins);
            int defeated = RecordsController.GetIntRecord(Record.MobsDefeated);
            // The counts are cloned up front so the comparison uses them as they were before the
            // fight.
            long[] blocksBefore = (long[])GameData.totalBlockInventory.Clone();
            MobType? defeatedType = null;
            System.Action<MobType> onDefeated = type => defeatedType = type;
            MobControllerNew.OnMobDefeated += onDefeated;
            MobGameObject creep = Summon(MobType.Creep);
            try
            {
                Defeat(creep);
            }
            finally
            {
                MobControllerNew.OnMobDefeated -= onDefeated;
            }

            Assert.Equal(MobType.Creep, defeatedType);
            // Unity's equality treats the destroyed creep as null.
            Assert.True(creep == null);
            Assert.Equal(wins + 1, RecordsController.GetIntRecord(Record.MobCreepWins));
            Assert.Equal(defeated + 1, RecordsController.GetIntRecord(Record.MobsDefeated));
            // Dirt and wood gains are summed, and the creep's drop must add at least two across
            // the two.
            long gained = GameData.totalBlockInventory[(int)BlockIndex.Dirt] - blocksBefore[(int)BlockIndex.Dirt]
                          + GameData.totalBlockInventory[(int)BlockIndex.Wood] - blocksBefore[(int)BlockIndex.Wood];
            Assert.True(gained >= 2);
            Assert.False(MobControllerNew.IsMobActive());
        }

        [Fact]
        public void TwoCreepsInOneRunAreEachTappedDownFromTheHost()
        {
            MobScene();
            int defeated = RecordsController.GetIntRecord(Record.MobsDefeated);
            for (int creep = 0; creep < 2; creep++)
            {
                // The creep is summoned from the controller directly, without Summon's one-second
                // wait, so taps start while it is still coming in.
                MobControllerNew.SummonMob(MobType.Creep, 1, true);
                StandInPlayer.Advance(0.2f);
                // While it slides in, six hits and two presses lost while its first wave fades.
                for (int i = 0; i < 8; i++)
                {
                    // Program.TapOn taps by the object name, not through this class's TapOn
                    // helper.
                    Program.TapOn(nameof(MobGameObject));
                    StandInPlayer.Advance(0.2f);
                }
                // Three seconds clear away the defeated creep before the next one is summoned.
                StandInPlayer.Advance(3f);
            }
            Assert.Equal(defeated + 2, RecordsController.GetIntRecord(Record.MobsDefeated));
        }

        [Fact]
        public void OneTapIsNotEnoughForACreep()
        {
            MobScene();
            MobGameObject creep = Summon(MobType.Creep);

            TapOn(creep);

            // After one tap the creep is still there and still counts as active.
            Assert.True(creep != null);
            Assert.True(MobControllerNew.IsMobActive());
        }

        [Fact]
        public void APickaxeTheMobIsWeakAgainstDefeatsItInOneTap()
        {
            MobScene();
            PickaxeController.UnlockPickaxe(Pickaxe.Fire, true);
            // Fire is unlocked and equipped. Dispose locks it again and switches back to Wood.
            PickaxeController.SwitchPickaxe(Pickaxe.Fire);
            MobGameObject tumbleweed = Summon(MobType.Tumbleweed);
            int defeated = RecordsController.GetIntRecord(Record.MobsDefeated);

            TapOn(tumbleweed);
            // The extra frame lets the one-tap defeat finish before the checks.
            StandInPlayer.Tick(1f / 30f);

            Assert.True(tumbleweed == null);
            Assert.Equal(defeated + 1, RecordsController.GetIntRecord(Record.MobsDefeated));
        }

        [Fact]
        public void MobDropAdderAddsToEachDrop()
        {
            // No scene is needed, because the award is called directly.
            StatController.UpdatePlayerStat(Stat.MobDropAdder, TestOrigin.Test, 3f);
            long before = GameData.totalBlockInventory[(int)BlockIndex.Iron];

            // A drop of 4 plus MobDropAdder 3 gives 7, both returned and added to the total
            // inventory.
            int awarded = MobControllerNew.AwardBlocksFromMob(BlockIndex.Iron, 4, false);

            Assert.Equal(7, awarded);
            Assert.Equal(before + 7, GameData.totalBlockInventory[(int)BlockIndex.Iron]);
        }

        [Fact]
        public void AnUntappedMobFailsAndLeavesWithNothing()
        {
            MobScene();
            long[] blocksBefore = (long[])GameData.totalBlockInventory.Clone();
            int defeated = RecordsController.GetIntRecord(Record.MobsDefeated);
            MobType? failed = null;
            System.Action<MobType> onFailed = type => failed = type;
            MobControllerNew.OnMobFailed += onFailed;
            MobGameObject creep = Summon(MobType.IronCreep);
            try
            {
                // This waits three times the mob's Duration plus 2 s, e.g. 17 s for a Duration of
                // 5, with no taps at all.
                StandInPlayer.Advance(creep.MobDataToUse.Duration * 3 + 2f);
            }
            finally
            {
                MobControllerNew.OnMobFailed -= onFailed;
            }

            Assert.Equal(MobType.IronCreep, failed);
            Assert.True(creep == null);
            Assert.False(MobControllerNew.IsMobActive());
            // A failed mob leaves inventories and the defeat count unchanged.
            Assert.Equal(blocksBefore, GameData.totalBlockInventory);
            Assert.Equal(defeated, RecordsController.GetIntRecord(Record.MobsDefeated));
        }

        [Fact]
        public void TheIronDeviceChainsCreepToIronToGoldToDiamond()
        {
            MobScene();
            // Past the first few creeps the info line no longer holds the next mob back.
            RecordsController.SetRecord(Record.MobCreepWins, 5);
            // Level 1 of DominatingDeviceOfIron is loaded as a mythic item, and the tick lets it
            // take effect.
            MythicalBlockController.DeserializeMythicItems(new List<MythicalStruct> { new MythicalStruct { Type = MythicalPPSItemType.DominatingDeviceOfIron, Level = 1 } });
            StandInPlayer.Tick(1f / 30f);
            List<MobType> summoned = new List<MobType>();
            System.Action<GameObject> onSummoned = mob => summoned.Add(mob.GetComponent<MobGameObject>().MobDataToUse.MobType);
            MobControllerNew.OnMobSummoned += onSummoned;
            try
            {
                // Each defeat brings the next creep of the chain. The one-second waits let the
                // next one arrive before it is looked up.
                Defeat(Summon(MobType.Creep));
                Defeat(Mobs().Single(m => m.MobDataToUse.MobType == MobType.IronCreep));
                StandInPlayer.Advance(1f);
                Defeat(Mobs().Single(m => m.MobDataToUse.MobType == MobType.GoldCreep));
                StandInPlayer.Advance(1f);
                Defeat(Mobs().Single(m => m.MobDataToUse.MobType == MobType.DiamondCreep));
                StandInPlayer.Advance(1f);
            }
            finally
            {
                MobControllerNew.OnMobSummoned -= onSummoned;
            }

            Assert.Equal(new[] { MobType.Creep, MobType.IronCreep, MobType.GoldCreep, MobType.DiamondCreep }, summoned);
            // Diamond ends the chain: after it, no mob remains.
            Assert.Empty(Mobs());
        }

        [Fact]
        public void MobDiscoverySummonsWeightedMobs()
        {
            MobScene();
            Ability discovery = AbilityController.AbilityCollection[AbilityType.MobDiscovery];
            discovery.UnlockAbility();
            List<MobType> summoned = new List<MobType>();
            System.Action<GameObject> onSummoned = mob => summoned.Add(mob.GetComponent<MobGameObject>().MobDataToUse.MobType);
            MobControllerNew.OnMobSummoned += onSummoned;
            // Both weights of every mob are saved, so the finally block can restore them after
            // some are zeroed below.
            var weights = MobControllerNew.GetAllMobData().Values.ToDictionary(d => d, d => (d.BaseMobWeight, d.BaseMobLuckWeight));
            try
            {
                Assert.True(discovery.ActivateAbility());
                StandInPlayer.Advance(2f);

                // Level 1 summons one of each of the three drawn mobs, and a drawn mob always has weight.
                Assert.Equal(3, summoned.Distinct().Count());
                Assert.Equal(3, summoned.Count);
                Assert.All(summoned, type => Assert.True(MobControllerNew.GetMobData(type).CurrentMobWeight > 0));

                // With one mob weighted, the rounds after its draw find nothing.
                UIScreenManager.Instance.BackToRoot(); // the first sightings' screen closed
                // Mobs from the first round are cleared so the second round's summons can be seen
                // alone.
                MobControllerNew.ClearAllMobs();
                MobType only = summoned[0];
                // Both weights of every other mob are zeroed, leaving the first drawn mob as the
                // only one with weight.
                foreach (MobData data in weights.Keys.Where(d => d.MobType != only))
                    (data.BaseMobWeight, data.BaseMobLuckWeight) = (0, 0f);
                summoned.Clear();
                Assert.True(discovery.ActivateAbility());
                StandInPlayer.Advance(2f);
                Assert.Equal(new[] { only }, summoned);
            }
            finally
            {
                MobControllerNew.OnMobSummoned -= onSummoned;
                // The saved weights go back onto the shared mob data for later tests.
                foreach (var weight in weights) (weight.Key.BaseMobWeight, weight.Key.BaseMobLuckWeight) = weight.Value;
            }
        }

        [Fact]
        public void LockedMobDiscoverySummonsNothing()
        {
            MobScene();

            // While the ability is locked, activation returns false and no mob appears.
            Assert.False(AbilityController.AbilityCollection[AbilityType.MobDiscovery].ActivateAbility());
            StandInPlayer.Advance(1f);

            Assert.False(MobControllerNew.IsMobActive());
        }

        [Fact]
        public void GasCompressorFillsByItsEfficiencyAndAFullTankGivesItsBlocks()
        {
            MobScene();
            // The gas the compressor draws comes from the biome, so Moon is set first; the test
            // expects Helium there.
            BiomeController.SetBiome(Biomes.Moon, true);
            Ability compressor = AbilityController.AbilityCollection[AbilityType.GasCompressor];
            compressor.UnlockAbility();
            BlockIndex gas = GasController.instance.CurrentGasBlock;
            long before = GameData.totalBlockInventory[(int)gas];

            for (int use = 1; use <= 3; use++)
            {
                Assert.True(compressor.ActivateAbility());
                // Each use fills a quarter, giving 0.25, 0.5 and 0.75 after uses 1 to 3, compared
                // to three decimals. No gas is paid out yet.
                Assert.Equal(0.25f * use, compressor.FillPercentLevel, 3);
                StandInPlayer.Advance(1f);
            }
            Assert.Equal(before, GameData.totalBlockInventory[(int)gas]);

            // The fourth use fills the tank, empties it to 0 and pays 20 helium.
            Assert.True(compressor.ActivateAbility());

            Assert.Equal(BlockIndex.Helium, gas);
            Assert.Equal(0f, compressor.FillPercentLevel);
            Assert.Equal(before + 20, GameData.totalBlockInventory[(int)gas]);
        }

        [Fact]
        public void GasCompressorWithNoGasGivesTheReason()
        {
            MobScene();
            Ability compressor = AbilityController.AbilityCollection[AbilityType.GasCompressor];
            compressor.UnlockAbility();
            string reason = null;
            // Captures the term the failure event passes.
            compressor.OnAbilityActivateFail += term => reason = term;

            // With no gas in the current biome, activation fails with the no-gas term and the tank
            // stays empty.
            Assert.False(compressor.ActivateAbility());

            Assert.Equal("ABILITY/NO_GAS_PRESENT", reason);
            Assert.Equal(0f, compressor.FillPercentLevel);
        }
}
}
