using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The granted items by name. An item reward is looked up here and handed to the player as an
/// item waiting to be claimed (InventoryController).
/// </summary>
public static class ItemManager
{
    static readonly Dictionary<string, Item> items = new Dictionary<string, Item>();

    /// <summary>The item of that name (made on first use: its name term and icon follow its name).</summary>
    public static Item GetItem(string itemName)
    {
        Item item;
        if (!items.TryGetValue(itemName, out item))
        {
            item = new Item
            {
                itemName = itemName,
                NameKey = "ITEMS/" + itemName.ToUpper(),
                UIIcon = new Trisibo.DelayedAsset("UI/Items/" + itemName, typeof(Sprite))
            };
            items[itemName] = item;
        }
        return item;
    }

    /// <summary>Gives the player the amount of the item (it waits to be claimed); source says where it came from.</summary>
    public static void ProcessItem(Item item, int amount, string source)
    {
        if (item == null || amount <= 0)
            return;
        InventoryController.AddUnclaimedItem(item.itemName, amount);
        Debug.Log("Item " + item.itemName + " x" + amount + " from " + source);
    }
}
