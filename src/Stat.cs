/// <summary>
/// The player's stats that modifiers from many origins (pickaxes, abilities, artifacts, buffs,
/// helpers) add to; StatController.CalculatedStats holds each one's sum.
/// </summary>
public enum Stat
{
    ActiveDamage,
    ArtifactTrashDupeChance,
    BlockAdder,
    BlockMultiplier,
    ChestAbilityFind,
    ChestBlockQuantities,
    ChestMobSpawn,
    FurnaceRecipeDiscount,
    Luck,
    MobDropAdder,
    MobSpawn,
    OverallPPSPercent,
    Overheat,
    StoreDiscount,
    TapAdder,
    TapAndHoldDamage,
    TapAndHoldRate
}
