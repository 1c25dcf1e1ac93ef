/// <summary>
/// The enchant spell ability: while it is in use the blocks broken are enchanted (their pieces
/// sparkle, as BlockBreakEffect shows).
/// </summary>
public class EnchantSpell : Ability
{
    public EnchantSpell(int baseCoolDownDuration, AbilityType abilityTypeToSet) : base(baseCoolDownDuration, abilityTypeToSet)
    {
    }

    /// <summary>True while the spell is in use.</summary>
    public bool IsCurrentlyEnchanted
    {
        get { return CurrentAbilityState == AbilityState.InUse; }
    }
}
