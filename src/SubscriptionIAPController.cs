using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The Elite subscription: active only while the app store holds a paid, unexpired
/// subscription receipt for one of the subscription products. OnSubStatusChanged is raised when
/// that changes.
/// </summary>
public static class SubscriptionIAPController
{
    // The Elite members' Discord server: the link carries the player's code, which the server
    // checks against the account's subscription.
    const string DiscordLinkBase = "discord.example.com/elite/";

    public static event Action OnSubStatusChanged;

    static bool storeSubscribed;

    /// <summary>When the current (or last) subscription began and ends, from the store's receipt.</summary>
    public static DateTime SubStartDate;
    public static DateTime SubEndDate;

    /// <summary>True while the store's subscription is paid and has not yet ended (server time).</summary>
    public static bool IsSubscribed
    {
        get { return storeSubscribed && PFServerTime.CurrentEstimatedServerDateTime < SubEndDate; }
    }

    /// <summary>Whether the HUD shows the subscriber's look.</summary>
    public static bool ShowSubscribedUI
    {
        get { return IsSubscribed; }
    }

    public static bool IsSubscriptionProduct(IAP product)
    {
        return product == IAP.RunicSubscription || product == IAP.RunicSubscriptionAnnual
            || product == IAP.RunicSubscriptionSingle || product == IAP.RunicSubscriptionSingleAnnual;
    }

    /// <summary>Reads the subscription from the store's products: the active one with the latest end.</summary>
    public static void UpdateFromStore(ProductCollection products)
    {
        bool wasSubscribed = IsSubscribed;
        storeSubscribed = false;
        ServerVerified = true;
        foreach (Product product in products.all)
        {
            if (product.definition.type != ProductType.Subscription || !product.hasReceipt)
                continue;
            SubscriptionInfo info = new SubscriptionManager(product, null).getSubscriptionInfo();
            if (info.isSubscribed() != Result.True || (storeSubscribed && info.getExpireDate() <= SubEndDate))
                continue;
            storeSubscribed = true;
            SubStartDate = info.getPurchaseDate();
            SubEndDate = info.getExpireDate();
        }
        if (wasSubscribed != IsSubscribed && OnSubStatusChanged != null)
            OnSubStatusChanged();
    }

    /// <summary>
    /// The link to the Elite members' Discord server with this player's code. shortLink leaves
    /// out the scheme; openLink also opens it.
    /// </summary>
    public static string GenerateDiscordLink(bool shortLink, bool openLink)
    {
        string code = SecurityController.SHAEncrypt("discord" + GameData.playfabID).Substring(0, 12);
        string link = (shortLink ? "" : "https://") + DiscordLinkBase + code;
        if (openLink)
            Application.OpenURL(link);
        return link;
    }
    // save
    static bool previousSubscriber;

    /// <summary>Whether the player has ever been a subscriber (kept in the save).</summary>
    public static bool PreviousSubscriber
    {
        get { return previousSubscriber || IsSubscribed; }
        set { previousSubscriber = value; }
    }

    /// <summary>True once the store has answered with the subscription's state in this session.</summary>
    public static bool ServerVerified;

    /// <summary>Whether the player was subscribed in the last saved session (set on load).</summary>
    public static bool LastSaveSubscribed;
}
