/// <summary>
/// The bucket ability. Its bucket is empty or full, and the save keeps that state
/// (CurrentBucketState); otherwise it uses, cools down and levels as any ability.
/// </summary>
public class BucketAbility : Ability
{
    public enum BucketState
    {
        Empty,
        Full
    }

    public BucketAbility(int baseCoolDownDuration, AbilityType abilityTypeToSet) : base(baseCoolDownDuration, abilityTypeToSet)
    {
        CurrentBucketState = BucketState.Empty;
    }

    public BucketState CurrentBucketState { get; set; }
}
