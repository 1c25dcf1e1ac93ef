/// <summary>
/// The abilities the player can collect, equip and use. Saves keep them by value (the equipped
/// slots, the containers and the last used), so new abilities go at the end.
/// </summary>
public enum AbilityType
{
    None,
    PPSBoostPotion,
    LightningStrike,
    Bucket,
    GasCompressor,
    TheBeastMainAbility,
    EnchantSpell,
    PowerMonkey,
    MobDiscovery
}
