/// <summary>
/// The player's lifetime records. Values are saved by name through RecordsController, so new
/// records go at the end.
/// </summary>
public enum Record
{
    ChestsOpened,
    LifetimeBlocks,
    LifetimePicks,
    IAPsPurchasedValid,
    LastShareDay,
    MobsDefeated,
    MobCreepWins,
    MobCreepAstroWins,
    MobCreepBunnyWins,
    MobCreepChestWins,
    MobCreepWitchWins,
    MobCreepTurkeyWins,
    MobCreepWinterWins,
    TurkeyMobWins,
    MobAsteroidWins,
    MobGuardianWins,
    MobStarfishWins,
    MobTumbleweedWins,
    MobOcelotWins,
    BunnyBossWins,
    OfferwallCompletions,
    RunicFromOfferwall,
    RunicOfferwallLastTotal,
    AquaticRodPartsUpgraded,
    ArtifactTrashDupes,
    GiftOfConquerorCollects,
    // Bosses
    MeatloafBossWins,
    WitchBossWins,
    DoggoBossWins
}
