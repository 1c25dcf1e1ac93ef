namespace PickCrafter.ItemSystem.Behaviors
{
    /// <summary>An item that grants the picks of its "picks" value.</summary>
    public class GiftPicksItem : ItemDefinition
    {
    }
}
