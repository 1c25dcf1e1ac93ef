using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Artifacts (ArtifactController, ArtifactData) and the abilities they boost.</summary>
    public class ArtifactTests : SceneTest
    {
        /// <summary>
        /// Kept so tests can read skill boosts and force a full skill refresh after changing skill
        /// levels.
        /// </summary>
        readonly SkillController skills;

        public ArtifactTests()
        {
            Add<GameLogic>();
            skills = Add<SkillController>();
            // Skill levels live in static game data, so a level set by one test, such as the trash
            // duping levels, would leak into the next test without this loop.
            for (int i = 0; i < GameData.skillLevels.Length; i++)
                GameData.skillLevels[i] = 0;
            AbilityController.ResetAll();
            ArtifactController.instance.ResetAll();
            // Clears the boosts and skill stats an earlier test left behind.
            ArtifactController.instance.RefreshAffectedStats();
            StandInPlayer.Tick(0.01f);
        }

        static ArtifactController Artifacts
        {
            get { return ArtifactController.instance; }
        }

        static Ability Potion
        {
            get { return AbilityController.AbilityCollection[AbilityType.PPSBoostPotion]; }
        }

        /// <summary>An artifact of that power whose boosts are set, not rolled.</summary>
        static ArtifactData ArtifactWith(int power, int potionLevels, int blockAdderLevels)
        {
            // Builds an artifact whose boosts are exactly the given levels, so tests can predict
            // ability levels and stats; the sum may exceed the power, which the forged-artifact
            // test relies on.
            ArtifactData artifact = new ArtifactData();
            artifact.SetBasePowerLevel(power);
            // The power also serves as the roll seed here; the roll's boosts are cleared just
            // below and replaced with the requested ones.
            artifact.RollArtifactStats(power);
            artifact.abilityBoost.Clear();
            artifact.skillBoostDict.Clear();
            if (potionLevels > 0)
                artifact.abilityBoost[AbilityType.PPSBoostPotion] = potionLevels;
            if (blockAdderLevels > 0)
                artifact.skillBoostDict[SkillType.BlockAdder] = blockAdderLevels;
            return artifact;
        }

        static int TotalBoost(ArtifactData artifact)
        {
            // Sums the levels over both dictionaries; for a rolled artifact this total equals its
            // base power, for example 3 for the power-3 artifact below.
            return artifact.abilityBoost.Values.Sum() + artifact.skillBoostDict.Values.Sum();
        }

        [Fact]
        public void NewArtifactsAreAddedUpToTheCapAndMarkedNew()
        {
            int newChanges = 0;
            // Counts how often the new-artifact flag changes, not how many artifacts are added.
            Artifacts.OnArtifactNewChange += () => newChanges++;

            ArtifactData first = Artifacts.GenerateNewArtifact(3);
            Assert.True(first.isNew);
            Assert.Equal(3, first.basePowerLevel);
            Assert.Equal(ArtifactData.CURRENT_ROLL_VERSION, first.creationVersion);
            // A power-3 artifact spreads exactly three boost levels over its abilities and skills.
            Assert.Equal(3, TotalBoost(first));

            for (int i = 0; i < ArtifactController.MAX_ARTIFACT_COUNT + 5; i++)
                Artifacts.AddNewArtifact(i == 0 ? first : Artifacts.GenerateNewArtifact(1 + i % 5));

            Assert.Equal(ArtifactController.MAX_ARTIFACT_COUNT, Artifacts.GetAllArtifacts().Count);
            Assert.Same(first, Artifacts.GetAllArtifacts()[0]);
            Assert.True(Artifacts.hasNewArtifact);
            // Many new artifacts were added, yet the event fired once, when the flag went from
            // false to true.
            Assert.Equal(1, newChanges);

            foreach (ArtifactData artifact in Artifacts.GetAllArtifacts())
                artifact.isNew = false;
            // Clearing isNew on each artifact doesn't lower the flag by itself; this call
            // recomputes it and raises the event a second time.
            Artifacts.CheckForNewStatus();
            Assert.False(Artifacts.hasNewArtifact);
            Assert.Equal(2, newChanges);
        }

        [Fact]
        public void TheSameSeedPowerAndVersionRollTheSameBoosts()
        {
            // Covers 200 seeds with powers cycling 1 to 9, so each power is rolled about 22 times.
            for (int seed = 0; seed < 200; seed++)
            {
                int power = 1 + seed % 9;
                ArtifactData a = new ArtifactData();
                a.SetBasePowerLevel(power);
                a.RollArtifactStats(seed * 7919);
                ArtifactData b = new ArtifactData();
                b.SetBasePowerLevel(power);
                b.RollArtifactStats(seed * 7919);

                // Dictionaries are compared after sorting by key, so only contents count and
                // enumeration order does not.
                Assert.Equal(a.abilityBoost.OrderBy(p => p.Key), b.abilityBoost.OrderBy(p => p.Key));
                Assert.Equal(a.skillBoostDict.OrderBy(p => p.Key), b.skillBoostDict.OrderBy(p => p.Key));
                Assert.Equal(power, TotalBoost(a));
                int kinds = a.abilityBoost.Count + a.skillBoostDict.Count;
                // The number of distinct boosted kinds is at least one and at most the power or
                // the per-artifact maximum, whichever is smaller; a power-1 artifact therefore has
                // exactly one kind.
                Assert.InRange(kinds, 1, Math.Min(power, ArtifactData.MAX_BOOSTS_PER_ARTIFACT));
                Assert.DoesNotContain(SkillType.TapAndHoldEnable, a.skillBoostDict.Keys);
            }
        }

        [Fact]
        public void SortPutsEquippedFirstThenNewThenHigherPower()
        {
            ArtifactData weak = ArtifactWith(1, 1, 0);
            ArtifactData strong = ArtifactWith(5, 5, 0);
            ArtifactData fresh = ArtifactWith(2, 0, 2);
            fresh.isNew = true;
            ArtifactData worn = ArtifactWith(1, 0, 1);
            foreach (ArtifactData artifact in new[] { weak, strong, fresh, worn })
                Artifacts.AddNewArtifact(artifact);
            Assert.True(Artifacts.EquipArtifact(worn));

            Artifacts.SortArtifacts();

            // Expected order: worn is equipped, fresh is new, then strong (power 5) before weak
            // (power 1).
            Assert.Equal(new[] { worn, fresh, strong, weak }, Artifacts.GetAllArtifacts());
        }

        [Fact]
        public void EquippingAppliesTheBoostsAndUnequippingRemovesThem()
        {
            // Unlocking gives the potion its base level 1, so two boost levels give a calculated
            // level of 3.
            Potion.UnlockAbility();
            ArtifactData artifact = ArtifactWith(3, 2, 1);
            Artifacts.AddNewArtifact(artifact);
            int changes = 0;
            Artifacts.OnArtifactChange += () => changes++;

            Assert.True(Artifacts.EquipArtifact(artifact));
            Assert.Equal(2, Potion.BoostedLevel);
            Assert.Equal(3, Potion.GetCalculatedLevel());
            // At calculated level 3 the potion gives 15 percent, five per level.
            Assert.Equal(15f, Potion.GetAbilityStatTypeValue(AbilityStatType.PPSBoostPercent));
            Assert.Equal(1, skills.GetSkillBoost(SkillType.BlockAdder));
            Assert.Equal(1f, StatController.CalculatedStats[Stat.BlockAdder]);
            // Equipping an equipped artifact fails and raises no change event, so the count below
            // is 2 for one equip and one unequip.
            Assert.False(Artifacts.EquipArtifact(artifact));

            Assert.True(Artifacts.UnequipArtifact(artifact));
            Assert.Equal(0, Potion.BoostedLevel);
            Assert.Equal(0, skills.GetSkillBoost(SkillType.BlockAdder));
            Assert.Equal(0f, StatController.CalculatedStats[Stat.BlockAdder]);
            Assert.False(Artifacts.UnequipArtifact(artifact));
            Assert.Equal(2, changes);
        }

        [Fact]
        public void EquippingFailsWhenEverySlotIsFilled()
        {
            // Two more artifacts than default slots, each with one potion level; the later
            // assertions assume three default slots.
            var artifacts = Enumerable.Range(0, ArtifactController.DEFAULT_NUM_SLOTS + 2).Select(i => ArtifactWith(1, 1, 0)).ToList();
            artifacts.ForEach(Artifacts.AddNewArtifact);

            for (int i = 0; i < ArtifactController.DEFAULT_NUM_SLOTS; i++)
                Assert.True(Artifacts.EquipArtifact(artifacts[i]));
            Assert.False(Artifacts.EquipArtifact(artifacts[3]));
            // Only the three equipped artifacts count, one potion level each.
            Assert.Equal(3, Potion.BoostedLevel);

            // An extra slot raises the count to four, so the fourth artifact fits and the fifth
            // still fails.
            Artifacts.AddArtifactSlot(AbilityController.OriginSlot.EnderPearls);
            Assert.Equal(4, Artifacts.numArtifactSlots);
            Assert.True(Artifacts.EquipArtifact(artifacts[3]));
            Assert.False(Artifacts.EquipArtifact(artifacts[4]));
            Assert.Equal(4, Artifacts.GetActiveArtifacts().Count);
            Assert.Equal(1, Artifacts.GetInactiveArtifacts().Count);
        }

        [Fact]
        public void BoostsBeyondTheBasePowerAreReportedAndNoneIsApplied()
        {
            var logs = new List<string>();
            // Captures Unity log messages so the report written for an over-boosted artifact can
            // be found; the handler is removed in the finally block so later tests don't feed this
            // list.
            Application.LogCallback capture = (text, stack, type) => logs.Add(text);
            Application.logMessageReceived += capture;
            try
            {
                ArtifactData honest = ArtifactWith(2, 1, 1);
                // A power-1 artifact carrying four potion levels, more than its base power allows.
                ArtifactData forged = ArtifactWith(1, 4, 0);
                Artifacts.AddNewArtifact(honest);
                Artifacts.AddNewArtifact(forged);
                Assert.True(Artifacts.EquipArtifact(honest));
                Assert.Equal(1, Potion.BoostedLevel);

                // Equipping it still succeeds, but afterwards no boost is applied at all, not even
                // the honest artifact's potion and block adder levels.
                Assert.True(Artifacts.EquipArtifact(forged));

                Assert.Contains(logs, line => line.Contains("FentetixCheatCore") && line.Contains("HackingDetected"));
                Assert.Equal(0, Potion.BoostedLevel);
                Assert.Equal(0, skills.GetSkillBoost(SkillType.BlockAdder));
                Assert.Equal(0f, StatController.CalculatedStats[Stat.BlockAdder]);
            }
            finally
            {
                Application.logMessageReceived -= capture;
            }
        }

        [Fact]
        public void TrashAllRemovesTheUnlockedUnequippedArtifactsForTheirDust()
        {
            // Only spare and other are trashed: locked is kept by its flag and equipped by being
            // worn.
            ArtifactData locked = ArtifactWith(4, 4, 0);
            locked.isLocked = true;
            ArtifactData equipped = ArtifactWith(3, 3, 0);
            ArtifactData spare = ArtifactWith(5, 5, 0);
            ArtifactData other = ArtifactWith(10, 10, 0);
            other.isNew = true;
            foreach (ArtifactData artifact in new[] { locked, equipped, spare, other })
                Artifacts.AddNewArtifact(artifact);
            Artifacts.EquipArtifact(equipped);
            ArtifactDust.GetCountAndHash(out int dustBefore, out _);

            Artifacts.TrashAllUnlocked();

            Assert.Equal(new[] { locked, equipped }, Artifacts.GetAllArtifacts());
            ArtifactDust.GetCountAndHash(out int dustAfter, out _);
            // A power-5 artifact yields 6 dust and a power-10 artifact 15, so trashing both adds
            // 21.
            Assert.Equal(6 + 15, dustAfter - dustBefore);
            Assert.Equal(spare.TrashDustGain + other.TrashDustGain, dustAfter - dustBefore);
            // The only new artifact was trashed, so the new flag drops.
            Assert.False(Artifacts.hasNewArtifact);
            // The equipped artifact survives trashing, so its three potion levels stay applied.
            Assert.Equal(3, Potion.BoostedLevel);
        }

        [Fact]
        public void TheTrashDupingSkillDoublesTheDust()
        {
            // A pulse component with an image is put in the scene before the dupe path runs.
            UIImagePulse pulse = Add<UIImagePulse>();
            pulse.pulseImage = new GameObject("pulse").AddComponent<UnityEngine.UI.Image>();
            // 20 levels of 5 percent: every trash is duped.
            GameData.skillLevels[(int)SkillType.ArtifactTrashDuping] = 20;
            skills.FullSkillRefresh();
            Assert.Equal(100f, StatController.CalculatedStats[Stat.ArtifactTrashDupeChance]);
            Assert.NotNull(SkillController.GetSkillData(SkillType.ArtifactTrashDuping).skillIcon);
            ArtifactData a = ArtifactWith(5, 5, 0);
            ArtifactData b = ArtifactWith(1, 1, 0);
            Artifacts.AddNewArtifact(a);
            Artifacts.AddNewArtifact(b);
            int dupes = RecordsController.GetIntRecord(Record.ArtifactTrashDupes);
            ArtifactDust.GetCountAndHash(out int dustBefore, out _);

            Artifacts.TrashAllUnlocked();
            // Dust and the dupe record are read only after a tenth of a second has passed.
            StandInPlayer.Advance(0.1f);

            ArtifactDust.GetCountAndHash(out int dustAfter, out _);
            // At 100 percent dupe chance each trash pays twice: power 5 gives 6 and power 1 gives
            // 1, so 2 * 7 = 14.
            Assert.Equal(2 * (6 + 1), dustAfter - dustBefore);
            // The record grows by one for each of the two duped trashes.
            Assert.Equal(dupes + 2, RecordsController.GetIntRecord(Record.ArtifactTrashDupes));
            Assert.Empty(Artifacts.GetAllArtifacts());
        }

        [Fact]
        public void SerializedArtifactsDeserializeToTheSameArtifactsAndBoosts()
        {
            Potion.UnlockAbility();
            // Six artifacts of power 1 to 6; indexes 0, 2 and 4 are new and 0 and 3 are locked.
            for (int i = 0; i < 6; i++)
            {
                ArtifactData artifact = Artifacts.GenerateNewArtifact(1 + i);
                artifact.isNew = i % 2 == 0;
                artifact.isLocked = i % 3 == 0;
                Artifacts.AddNewArtifact(artifact);
            }
            // Three default slots plus two restored plus one special slot make six, as checked
            // after deserializing.
            Artifacts.RestoreArtifactSlots(2);
            Artifacts.AddArtifactSlot(AbilityController.OriginSlot.RunicSubscription);
            List<ArtifactData> before = Artifacts.GetAllArtifacts().ToList();
            Artifacts.EquipArtifact(before[1]);
            Artifacts.EquipArtifact(before[4]);
            int potionBoost = Potion.BoostedLevel;
            var skillBoosts = Enum.GetValues(typeof(SkillType)).Cast<SkillType>().Select(skills.GetSkillBoost).ToList();
            // The equipped artifacts have powers 2 and 5, so the potion and skill boosts together
            // add up to 7.
            Assert.Equal(before[1].basePowerLevel + before[4].basePowerLevel, potionBoost + skillBoosts.Sum());
            var boosts = before.Select(a => (a.abilityBoost.OrderBy(p => p.Key).ToList(), a.skillBoostDict.OrderBy(p => p.Key).ToList())).ToList();

            int[] powers = Artifacts.SerializeArtifactPowerLevels();
            int[] states = Artifacts.SerializeArtifactStates();
            int[] seeds = Artifacts.SerializeArtifactSeeds();
            int[] versions = Artifacts.SerializeArtifactRollVersions();
            bool[] fresh = Artifacts.SerializeArtifactNew();
            bool[] locked = Artifacts.SerializeArtifactLocked();
            List<AbilitySlotStruct> slots = Artifacts.SerializeArtifactSlots();
            int slotCount = Artifacts.artifactSlotsUnlocked;

            // Clearing the controller and refreshing stats removes the boosts, so their return
            // below can only come from the deserialized data.
            Artifacts.ResetAll();
            Artifacts.RefreshAffectedStats();
            Assert.Equal(0, Potion.BoostedLevel);
            // Rebuilds each artifact from its parallel arrays; the boost dictionaries are compared
            // afterwards to show that seed, power and roll version reproduce the same roll.
            Artifacts.Deserialize(powers, states, seeds, slotCount, slots, fresh, versions, locked);

            List<ArtifactData> after = Artifacts.GetAllArtifacts();
            Assert.Equal(before.Count, after.Count);
            for (int i = 0; i < after.Count; i++)
            {
                Assert.Equal(before[i].basePowerLevel, after[i].basePowerLevel);
                Assert.Equal(before[i].currState, after[i].currState);
                Assert.Equal(before[i].randomSeedValue, after[i].randomSeedValue);
                Assert.Equal(before[i].creationVersion, after[i].creationVersion);
                Assert.Equal(before[i].isNew, after[i].isNew);
                Assert.Equal(before[i].isLocked, after[i].isLocked);
                Assert.Equal(boosts[i].Item1, after[i].abilityBoost.OrderBy(p => p.Key).ToList());
                Assert.Equal(boosts[i].Item2, after[i].skillBoostDict.OrderBy(p => p.Key).ToList());
            }
            Assert.Equal(3 + 2 + 1, Artifacts.numArtifactSlots);
            Assert.True(Artifacts.IsSpecialSlotUnlocked(AbilityController.OriginSlot.RunicSubscription));

            // The boosts come back once the skill controller and the main scene are there.
            StandInPlayer.Advance(0.2f);
            Assert.Equal(potionBoost, Potion.BoostedLevel);
            Assert.Equal(skillBoosts, Enum.GetValues(typeof(SkillType)).Cast<SkillType>().Select(skills.GetSkillBoost).ToList());
            // Artifacts 0, 2 and 4 were saved as new, so the flag is set again.
            Assert.True(Artifacts.hasNewArtifact);
        }

        [Fact]
        public void DustCostsFollowTheBalanceCurvesAndCaps()
        {
            GameBalance balance = GameBalance.gameBalance;
            // Sample points of the cost curves at levels 3 and 5; level 0 still costs one dust to
            // reroll.
            Assert.Equal(14, Artifacts.GetUpgradeDustCost(3));
            Assert.Equal(4, Artifacts.GetRerollDustCost(3));
            Assert.Equal(6, Artifacts.GetTrashDustGain(5));
            Assert.Equal(1, Artifacts.GetRerollDustCost(0));
            // At level 50 each curve is held at its balance cap.
            Assert.Equal(balance.ArtifactUpgradeCap, Artifacts.GetUpgradeDustCost(50));
            Assert.Equal(balance.ArtifactRerollCap, Artifacts.GetRerollDustCost(50));
            Assert.Equal(balance.ArtifactTrashCap, Artifacts.GetTrashDustGain(50));

            // Costs are kept until the cache is cleared (as a new balance does).
            double scalar = balance.ArtifactTrashScalar;
            try
            {
                balance.ArtifactTrashScalar = 2d;
                // The cached value of 6 is still returned after the scalar changes; only after the
                // cache is cleared does the new scalar give 13.
                Assert.Equal(6, Artifacts.GetTrashDustGain(5));
                Artifacts.ClearArtifactCostCache();
                Assert.Equal(13, Artifacts.GetTrashDustGain(5));
            }
            finally
            {
                balance.ArtifactTrashScalar = scalar;
                // Restores the scalar and clears the cache again so later tests get the usual
                // costs.
                Artifacts.ClearArtifactCostCache();
            }
        }

        [Fact]
        public void AnAbilityIsInUseForItsDurationThenCoolsDownThenIsReady()
        {
            // The first argument sets the cooldown, read back below as 5 seconds once the
            // two-second duration ends.
            var ability = new Ability(5, AbilityType.LightningStrike);
            ability.Duration = 2f;
            ability.AbilityLevelCollection = new Dictionary<int, AbilityLevelStruct>
            {
                { 1, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>(), 1) },
                { 2, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>(), 2) },
            };
            var changes = new List<(Ability.AbilityState, Ability.AbilityState)>();
            var failures = new List<string>();
            ability.OnAbilityStateChange += (from, to) => changes.Add((from, to));
            ability.OnAbilityActivateFail += failures.Add;

            // With no quantity the ability is locked, so activating fails with the locked term.
            Assert.False(ability.ActivateAbility());
            Assert.Equal(new[] { Ability.FAIL_LOCKED_TERM }, failures);
            // Setting a quantity unlocks the ability and uses up that quantity, leaving 0.
            ability.Quantity = 1;
            Assert.True(ability.IsUnlocked());
            Assert.Equal(0, ability.Quantity);

            Assert.True(ability.ActivateAbility());
            Assert.Equal(Ability.AbilityState.InUse, ability.CurrentAbilityState);
            Assert.False(ability.ActivateAbility());
            Assert.Equal(Ability.FAIL_IN_USE_TERM, failures.Last());

            // After 1.5 of the 2 seconds the ability is still in use; 0.6 more passes the duration
            // and starts the 5-second cooldown.
            StandInPlayer.Advance(1.5f);
            Assert.Equal(Ability.AbilityState.InUse, ability.CurrentAbilityState);
            StandInPlayer.Advance(0.6f);
            Assert.Equal(Ability.AbilityState.OnCoolDown, ability.CurrentAbilityState);
            Assert.Equal(5, ability.CoolDown);
            Assert.False(ability.ActivateAbility());
            Assert.Equal(Ability.FAIL_ON_COOLDOWN_TERM, failures.Last());

            // About two seconds of cooldown pass, leaving 3 whole seconds; removing one more
            // second leaves 2, which the next 2.05 seconds use up.
            StandInPlayer.Advance(2.05f);
            Assert.Equal(3, ability.CoolDown);
            ability.ReduceCoolDownBySeconds(1);
            Assert.Equal(2, ability.CoolDown);
            StandInPlayer.Advance(2.05f);
            Assert.Equal(Ability.AbilityState.Ready, ability.CurrentAbilityState);
            Assert.Equal(0, ability.CoolDown);
            // Exactly three transitions are raised, one per state change.
            Assert.Equal(new[]
            {
                (Ability.AbilityState.Ready, Ability.AbilityState.InUse),
                (Ability.AbilityState.InUse, Ability.AbilityState.OnCoolDown),
                (Ability.AbilityState.OnCoolDown, Ability.AbilityState.Ready),
            }, changes);
            Assert.True(ability.ActivateAbility());
            // Stops the timers so this ability doesn't keep counting into later tests.
            ability.StopTimers();
        }

        [Fact]
        public void ThePotionRaisesPicksPerSecondWhileInUseFromItsSlot()
        {
            Potion.UnlockAbility();
            // Activation goes through slot 0, so the potion is placed there first.
            AbilityController.AbilitiesEquipped[0] = Potion;
            UIPickCount.PPSMulitplierEnabled = false;
            float pps = StatController.CalculatedStats[Stat.OverallPPSPercent];

            AbilityController.ActivateAbility(0, false);

            Assert.Equal(Ability.AbilityState.InUse, Potion.CurrentAbilityState);
            Assert.Same(Potion, AbilityController.LastAbilityUsed);
            Assert.Equal(new[] { AbilityType.PPSBoostPotion }, AbilityController.lastAbilitiesSerialize());
            // A level-1 potion adds 5 percent to overall picks per second while in use.
            Assert.Equal(pps + 5f, StatController.CalculatedStats[Stat.OverallPPSPercent]);
            // The pick-count multiplier flag turns on only after about two seconds in use.
            StandInPlayer.Advance(2.1f);
            Assert.True(UIPickCount.PPSMulitplierEnabled);

            // Well past the potion's duration it is cooling down, the picks-per-second stat is
            // back at its old value and the flag is off again.
            StandInPlayer.Advance(28f);
            Assert.Equal(Ability.AbilityState.OnCoolDown, Potion.CurrentAbilityState);
            Assert.Equal(pps, StatController.CalculatedStats[Stat.OverallPPSPercent]);
            Assert.False(UIPickCount.PPSMulitplierEnabled);

            // Refreshing all cooldowns makes the potion ready with no time left.
            AbilityController.RefreshAllCooldowns();
            Assert.Equal(Ability.AbilityState.Ready, Potion.CurrentAbilityState);
            Assert.Equal(0, Potion.CoolDown);
        }

        [Fact]
        public void BoostedLevelsPastTheTableKeepRisingUpToTheBoostCap()
        {
            // The first unit of quantity unlocks level 1, and the next level costs 2.
            Potion.Quantity = 1;
            Assert.Equal(1, Potion.Level);
            Assert.Equal(2, Potion.NextLevelQuantityCost);
            Potion.Quantity = 2;
            // Upgrading spends both units, leaving level 2 and a quantity of 0.
            Assert.True(Potion.UpgradeAbility());
            Assert.Equal(2, Potion.Level);
            Assert.Equal(0, Potion.Quantity);
            Assert.Equal(10f, Potion.GetAbilityStatTypeValue(AbilityStatType.PPSBoostPercent));

            Potion.BoostedLevel = 20;
            // Boost levels add to the upgraded level: 2 + 20 = 22, which at five percent per level
            // gives 110, past the level table's entries.
            Assert.Equal(22, Potion.GetCalculatedLevel());
            Assert.Equal(110f, Potion.GetAbilityStatTypeValue(AbilityStatType.PPSBoostPercent));
            Potion.BoostedLevel = 40;
            // Forty boost levels would make level 42 and 210 percent at that rate, but the value
            // stops at 135.
            Assert.Equal(135f, Potion.GetAbilityStatTypeValue(AbilityStatType.PPSBoostPercent));
        }
    }
}
