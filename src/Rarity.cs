/// <summary>How rare an ability or a buff is, from the most common to the rarest.</summary>
public enum Rarity
{
    Common,
    Uncommon,
    Rare,
    Epic,
    Legendary
}
