using System.Collections.Generic;

/// <summary>
/// One row of an ability's level table: the stat values at that level and the quantity (copies of
/// the ability) that the upgrade from that level to the next one takes.
/// </summary>
public struct AbilityLevelStruct
{
    public Dictionary<AbilityStatType, float> AbilityStat;
    public int AmountToUpgrade;

    public AbilityLevelStruct(Dictionary<AbilityStatType, float> abilityStat, int amountToUpgrade)
    {
        AbilityStat = abilityStat;
        AmountToUpgrade = amountToUpgrade;
    }
}
