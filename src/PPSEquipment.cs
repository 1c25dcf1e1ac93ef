/// <summary>The kinds of picks-per-second equipment; each kind has a chain of items, one per biome.</summary>
public enum PPSEquipment
{
    Helmet,
    Chestplate,
    Leggings,
    Boots,
    Sword
}
