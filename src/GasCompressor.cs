/*
 * Turns repeated activations into gas blocks. Each successful use adds a level-dependent
 * efficiency fraction to a fill meter, and when the meter reaches 1 it empties and grants a
 * level-dependent number of blocks of the current gas. The constructor sets the duration, rarity,
 * progress-bar display and a per-level stat table. ActivateAbility checks for gas, defers to the
 * base activation, then updates the meter. The meter and the block being filled persist between
 * calls, and the icon switches between a gas-specific compressor image while filling and the empty
 * image after a payout.
 */
using DG.Tweening;
using Fentetix;
using System.Collections.Generic;
using UnityEngine;

public class GasCompressor : Ability
{
    /// <summary>
    /// Sets fixed ability properties and the level table that ActivateAbility reads through
    /// GetAbilityStatTypeValue.
    /// </summary>
    public GasCompressor(int baseCoolDownDuration, AbilityType abilityTypeToSet) : base(baseCoolDownDuration, abilityTypeToSet)
    {
        // The resource path is the prefix joined directly to CurrentAbility; Resources.Load
        // returns null when no sprite exists at that path.
        AbilityIcon = Resources.Load<Sprite>(AbilityIconPathPrefix + CurrentAbility);
        Duration = 0.25f;
        BaseDuration = 0.25f;

        Rarity = Rarity.Rare;
        IsProgressBarAbility = true;
        SetMaxLevel(20);
        PopulateLocalization();

        // BlockPerTank starts at 20 and rises by 4 per level, so level 5 gives 20 + 4×4 = 36.
        // EfficiencyPercent starts at 25 and rises by 10, but is held at 100 from level 9 on,
        // where the next step would give 105. AmountToUpgrade grows to 48000 at level 20 and stays
        // there in every later row.
        AbilityLevelCollection = new Dictionary<int, AbilityLevelStruct>
        {
            {1, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 20}, { AbilityStatType.EfficiencyPercent, 25} }, AmountToUpgrade = 1 } },
            {2, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 24}, { AbilityStatType.EfficiencyPercent, 35} }, AmountToUpgrade = 2 } },
            {3, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 28}, { AbilityStatType.EfficiencyPercent, 45 } }, AmountToUpgrade = 4 } },
            {4, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 32}, { AbilityStatType.EfficiencyPercent, 55} }, AmountToUpgrade = 10 } },
            {5, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 36}, { AbilityStatType.EfficiencyPercent, 65} }, AmountToUpgrade = 20 } },
            {6, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 40}, { AbilityStatType.EfficiencyPercent, 75} }, AmountToUpgrade = 40 } },
            {7, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 44}, { AbilityStatType.EfficiencyPercent, 85} }, AmountToUpgrade = 100 } },
            {8, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 48}, { AbilityStatType.EfficiencyPercent, 95} }, AmountToUpgrade = 200 } },
            {9, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 52}, { AbilityStatType.EfficiencyPercent, 100} }, AmountToUpgrade = 400 } },
            {10, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 56}, { AbilityStatType.EfficiencyPercent, 100} }, AmountToUpgrade = 800 } },
            {11, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 60}, { AbilityStatType.EfficiencyPercent, 100} }, AmountToUpgrade = 1500 } },
            {12, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 64}, { AbilityStatType.EfficiencyPercent, 100} }, AmountToUpgrade = 3000 } },
            {13, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 68}, { AbilityStatType.EfficiencyPercent, 100} }, AmountToUpgrade = 5000 } },
            {14, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 72}, { AbilityStatType.EfficiencyPercent, 100} }, AmountToUpgrade = 10000 } },
            {15, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 76}, { AbilityStatType.EfficiencyPercent, 100} }, AmountToUpgrade = 14000 } },
            {16, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 80}, { AbilityStatType.EfficiencyPercent, 100} }, AmountToUpgrade = 17000 } },
            {17, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 84}, { AbilityStatType.EfficiencyPercent, 100} }, AmountToUpgrade = 20000 } },
            {18, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 88}, { AbilityStatType.EfficiencyPercent, 100} }, AmountToUpgrade = 25000 } },
            {19, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 92}, { AbilityStatType.EfficiencyPercent, 100} }, AmountToUpgrade = 30000 } },
            {20, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 96}, { AbilityStatType.EfficiencyPercent, 100 } }, AmountToUpgrade = 48000 } },
            {21, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 100}, { AbilityStatType.EfficiencyPercent, 100 } }, AmountToUpgrade = 48000 } },
            {22, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 104}, { AbilityStatType.EfficiencyPercent, 100 } }, AmountToUpgrade = 48000 } },
            {23, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 108}, { AbilityStatType.EfficiencyPercent, 100 } }, AmountToUpgrade = 48000 } },
            {24, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 112 }, { AbilityStatType.EfficiencyPercent, 100 } }, AmountToUpgrade = 48000 } },
            {25, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 116}, { AbilityStatType.EfficiencyPercent, 100 } }, AmountToUpgrade = 48000 } },
            {26, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 120}, { AbilityStatType.EfficiencyPercent, 100 } }, AmountToUpgrade = 48000 } },
            {27, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 124}, { AbilityStatType.EfficiencyPercent, 100 } }, AmountToUpgrade = 48000 } },
            {28, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 128}, { AbilityStatType.EfficiencyPercent, 100 } }, AmountToUpgrade = 48000 } },
            {29, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 132}, { AbilityStatType.EfficiencyPercent, 100 } }, AmountToUpgrade = 48000 } },
            {30, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 136}, { AbilityStatType.EfficiencyPercent, 100 } }, AmountToUpgrade = 48000 } },
            {31, new AbilityLevelStruct() {AbilityStat = new Dictionary<AbilityStatType, float>() { { AbilityStatType.BlockPerTank, 140}, { AbilityStatType.EfficiencyPercent, 100 } }, AmountToUpgrade = 48000 } },
        };
    }

    public override bool ActivateAbility(bool force = false)
    {
        // The gas check comes before base.ActivateAbility, so a use with no gas raises a failure
        // and returns false without reaching the base call. Force is passed to the base call only,
        // so it cannot bypass the gas check.
        if (GasController.instance.HasGasPresent() == false)
        {
            // The failure is reported through a localization-style key rather than display text.
            RaiseFailureEvent("ABILITY/NO_GAS_PRESENT");
            return false;
        }

        // If the base activation declines, the method returns before the meter, icon or inventory
        // are touched.
        bool abilityActive = base.ActivateAbility(force);
        if (!abilityActive)
            return false;

        // The table stores whole percentages, so dividing by 100 gives the fraction added per use,
        // for example 25 becomes 0.25.
        float efficiency = (GetAbilityStatTypeValue(AbilityStatType.EfficiencyPercent) / 100f);
        // The cast truncates toward zero; every table value is already a whole number.
        int blockAmount = (int)GetAbilityStatTypeValue(AbilityStatType.BlockPerTank);

        // Progress is tied to one gas block. If the current gas differs from the one being filled,
        // the partial fill is discarded, so progress toward one gas never counts toward another.
        if (currentBlockFilledWith != GasController.instance.CurrentGasBlock)
            FillPercentLevel = 0;

        currentBlockFilledWith = GasController.instance.CurrentGasBlock;
        // At level 1 the meter reads 0.25, 0.5, 0.75 and then 1.0, so the fourth use pays out. At
        // level 2 it reads 0.35, 0.7 and 1.05, so the third use pays out. From level 9 on, every
        // use pays out.
        FillPercentLevel += efficiency;
        var gas = ScriptableSingleton<GasControllerData>.Instance.GetGasForBlockIndex(GasController.instance.CurrentGasBlock);
        // The gas-specific icon is only applied when a gas entry and its icon reference both
        // exist; otherwise the previous icon stays.
        if (gas != null && gas.GasCompressorAbilityIcon != null)
        {
            // The as cast yields null if the loaded asset is not a Sprite.
            AbilityIcon = gas.GasCompressorAbilityIcon.Load() as Sprite;
        }

        // Overshoot is not carried over: the meter is set to 0, not reduced by 1. At level 2, for
        // example, the extra 0.05 is lost.
        if (FillPercentLevel >= 1f)
        {
            FillPercentLevel = 0;
            AudioController.Play("gas_pressure_release");
            AudioController.Play("block_get");
            // The drop animation and the inventory grant use the same block index and amount, so
            // the visual matches what is actually added.
            MobControllerNew.BlockDropAnimation(currentBlockFilledWith, blockAmount, new Vector3(0, 0, 2));
            GameData.AddBlockToInventory(currentBlockFilledWith, blockAmount, false, 1, false);
            // The icon returns to the empty compressor image until the next fill step sets the
            // gas-specific one again.
            AbilityIcon = ScriptableSingleton<GasControllerData>.Instance.emptyGasCompressorIcon;
        }
        else
        {
            // A partial fill only plays the buildup sound; no blocks are granted.
            AudioController.Play("gas_pressure_buildup");
        }

        // This is always true here, because every failing path has already returned false.
        return abilityActive;
    }
}
