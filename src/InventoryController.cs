using System.Collections.Generic;

/// <summary>
/// Items granted to the player that wait to be claimed, by item id. (Only what the team event
/// calls.)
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
    // save
    /// <summary>The items waiting to be claimed as "itemId:amount" strings, for the save.</summary>
    public static List<string> GetUnclaimedItemsString()
    {
        List<string> list = new List<string>();
        foreach (KeyValuePair<string, int> pair in UnclaimedItems)
            list.Add(pair.Key + ":" + pair.Value);
        return list;
    }

    /// <summary>Puts the saved items waiting to be claimed back (replacing the current ones).</summary>
    public static void SetUnclaimedItemsFromStrings(List<string> list)
    {
        UnclaimedItems.Clear();
        if (list == null)
            return;
        foreach (string entry in list)
        {
            int split = entry.LastIndexOf(':');
            int amount;
            if (split > 0 && int.TryParse(entry.Substring(split + 1), out amount))
                AddUnclaimedItem(entry.Substring(0, split), amount);
        }
    }
}
