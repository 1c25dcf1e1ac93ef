/// <summary>
/// The values an ability's level table gives it (AbilityLevelStruct.AbilityStat). Duration and
/// ReloadCoolDownSeconds, when a level has them, replace the ability's own duration and cooldown.
/// </summary>
public enum AbilityStatType
{
    PPSBoostPercent,
    BlockPerTank,
    EfficiencyPercent,
    AdditionalMob,
    Duration,
    ReloadCoolDownSeconds
}
