using System;
using I2.Loc;
using TMPro;
using UnityEngine;

/// <summary>
/// Asks the player to confirm spending runic on something, or tells that there is not enough
/// runic and offers the store. On accept the popup pays the runic itself when asked to
/// (spendOnAccept); otherwise the accept callback does the purchase.
/// </summary>
public class UISpendRunicPopup : UIScreenManager.UIScreen
{
    public const string PrefabScreenName = "UISpendRunicPopup";
    const string StoreScreenName = "UIStoreScreen";

    public TextMeshProUGUI titleText;
    public TextMeshProUGUI bodyText;
    public TextMeshProUGUI costText;

    Action onAccept;
    Action onDecline;
    int cost;
    string purchase;
    bool spendOnAccept;
    bool stayOpenOnDecline;
    bool opensStore;

    /// <summary>The confirmation of a runic spend; the body's {[NUM]} is the cost, {[ITEM]} the item.</summary>
    public static void CreateModal(string titleTerm, string bodyTerm, string purchaseId, int runicCost, Action onAccept, string itemName = null, bool spendOnAccept = false, bool stayOpenOnDecline = false, Action onDecline = null)
    {
        UISpendRunicPopup popup = Open(titleTerm, bodyTerm, runicCost, itemName);
        if (popup == null)
            return;
        popup.onAccept = onAccept;
        popup.onDecline = onDecline;
        popup.cost = runicCost;
        popup.purchase = purchaseId;
        popup.spendOnAccept = spendOnAccept;
        popup.stayOpenOnDecline = stayOpenOnDecline;
        popup.opensStore = false;
    }

    /// <summary>Tells that the cost is more runic than the player has; accepting opens the store.</summary>
    public static void CreateBuyMorePopup(int runicCost, bool stayOpenOnDecline)
    {
        UISpendRunicPopup popup = Open("UI_POPUP/SPENDRUNIC_NEED_MORE_TITLE", "UI_POPUP/SPENDRUNIC_NEED_MORE_BODY", runicCost, null);
        if (popup == null)
            return;
        popup.onAccept = null;
        popup.onDecline = null;
        popup.spendOnAccept = false;
        popup.stayOpenOnDecline = stayOpenOnDecline;
        popup.opensStore = true;
    }

    static UISpendRunicPopup Open(string titleTerm, string bodyTerm, int runicCost, string itemName)
    {
        UIScreenManager.Instance.Show(PrefabScreenName);
        UISpendRunicPopup popup = UIScreenManager.Instance.GetScreenComponent<UISpendRunicPopup>();
        if (popup == null)
            return null;
        string body = ScriptLocalization.Get(bodyTerm).Replace("{[NUM]}", runicCost.ToString()).Replace("{[ITEM]}", itemName ?? "");
        if (popup.titleText != null)
            popup.titleText.text = ScriptLocalization.Get(titleTerm);
        if (popup.bodyText != null)
            popup.bodyText.text = body;
        if (popup.costText != null)
            popup.costText.text = runicCost.ToString();
        return popup;
    }

    /// <summary>The accept button; when the popup pays and the runic is short, it offers more instead.</summary>
    public void Accept()
    {
        Action accepted = onAccept;
        RemoveSelf();
        if (opensStore)
            UIScreenManager.Instance.Show(StoreScreenName);
        if (spendOnAccept && !RunicDust.Spend(cost, purchase))
        {
            CreateBuyMorePopup(cost, false);
            return;
        }
        if (accepted != null)
            accepted();
    }

    /// <summary>The decline button.</summary>
    public void Decline()
    {
        Action declined = onDecline;
        if (!stayOpenOnDecline)
            RemoveSelf();
        if (declined != null)
            declined();
    }
}
