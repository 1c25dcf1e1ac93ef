using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chest details popup of a premium chest, showing the chest's icon and its drop lines, and
/// selling it: for its runic price, or through the app store when it is sold for money.
/// </summary>
public class UIChestInfoPopup : UIScreenManager.UIScreen
{
    public Image chestIcon;
    /// <summary>The app-store product of a chest sold for money (one without a runic price).</summary>
    public IAP iapProduct;

    /// <summary>The premium chest the popup shows.</summary>
    public ChestSize chestSize { get; private set; }

    public void SetIAPChestSize(ChestSize size)
    {
        chestSize = size;
        if (chestIcon != null)
            chestIcon.sprite = ChestController.instance.GetDisplayDataForSize(size).sprite;
        foreach (UIChestDropInfoLine line in GetComponentsInChildren<UIChestDropInfoLine>(true))
            line.UpdateView(size);
    }

    /// <summary>
    /// The buy button: a chest with a runic price spends it (refused without the runic) and is
    /// queued to open; any other is asked of the app store and queued once the store took payment.
    /// True when the chest was paid now.
    /// </summary>
    public bool BuyChest()
    {
        ChestSize size = chestSize;
        int runicCost = UIChestIAPButton.GetCostForChest(size);
        if (runicCost <= 0)
        {
            IAPController.Purchase(iapProduct, delegate { OpenChest(size); });
            return false;
        }
        if (!RunicDust.Spend(runicCost, "chest_" + size))
        {
            AudioManager.Play(ResourceManager.AudioLabel.InsufficientFunds);
            return false;
        }
        OpenChest(size);
        return true;
    }

    static void OpenChest(ChestSize size)
    {
        GameData.chestPendingOpenQueue.Enqueue(size);
        GameData.ProcessChestPendingQueue();
    }
}
