/*
 * Applies a granted catalogue item to the player's game state. Gift-pick items credit their
 * "picks" value and open the award screen, chest items are queued for opening, and any other item
 * type is left untouched here.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using Newtonsoft.Json.Linq;
using PlayFab.EconomyModels;
using PickCrafter.ItemSystem.Behaviors;
using PickCrafter.ItemSystem;
using PickCrafter.ItemSystem.UI;

public class PickCrafterInventoryHandler : InventoryHandlerBase<PickCrafterInventoryHandler>
{
    protected override void _Init()
    {
        base._Init();
    }

    protected override void ProcessItem(ItemDefinition item, int quantity, string source)
    {
        var cachedLegacyItem = item.CreateItemBaseFromDefinition();

        if (item is GiftPicksItem)
        {
            if (cachedLegacyItem.data.ContainsKey("picks") && cachedLegacyItem.data["picks"] > 0)
            {
                GameData.EarnPicks(cachedLegacyItem.data["picks"]);

                // The award screen is shown first so that the active-screen lookup below returns
                // it.
                UIScreenManager.Instance.Show("UIScreenAwardItem");
                UIScreenManager.Instance.GetActiveScreenComponent<UIScreenAwardItem>().SetItemData(item);
            }
        }
        else if (item.IsChest)
        {
            var chestSize = item.chestSize;

            if (item.chestSize == ChestSize.pickaxechest)
            {
                // upgrade mythical pickaxe chest to a supermagical chest if
                // player already has all pickaxes
                if (PickaxeController.AllDroppablePickaxesUnlocked())
                {
                    chestSize = ChestSize.supermagical_premium;
                }
            }

            int useQuantity = quantity;

            // Quantity is clamped to at least one, so 0 or -2 still queues one chest, while 3
            // queues three.
            if (useQuantity < 1)
            {
                useQuantity = 1;
            }

            for (int i = 0; i < useQuantity; i++)
            {
                GameData.chestPendingOpenQueue.Enqueue(chestSize);
            }

            // The queue is processed once, after all the chests have been enqueued.
            GameData.ProcessChestPendingQueue();
        }
    }

}
