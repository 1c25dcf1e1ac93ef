using System.Collections.Generic;

/// <summary>
/// Items granted to the player that wait to be claimed, by item id. (Only what the team event
/// calls; the granted-items issue owns the rest of this class.)
/// </summary>
public static class InventoryController
{
    public static readonly Dictionary<string, int> UnclaimedItems = new Dictionary<string, int>();

    /// <summary>Adds the amount of the item to the items waiting to be claimed.</summary>
    public static void AddUnclaimedItem(string itemId, int amount)
    {
        int held;
        UnclaimedItems.TryGetValue(itemId, out held);
        UnclaimedItems[itemId] = held + amount;
    }
}
