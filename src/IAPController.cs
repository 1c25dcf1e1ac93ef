using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The app store: the game's products (the IAP values) are registered at start, and a purchase
/// counts only once the store has taken payment and handed over its receipt. A failed purchase
/// grants nothing and tells the player.
/// </summary>
public class IAPController : IStoreListener
{
    static readonly IAPController listener = new IAPController();
    static IStoreController controller;
    static readonly Dictionary<IAP, Action<IAP>> purchaseCallbacks = new Dictionary<IAP, Action<IAP>>();

    /// <summary>Raised when the balance changed what the store's products give (store rows follow it).</summary>
    public static event Action OnCurrencyUpdated;

    /// <summary>True once the store has answered with the products.</summary>
    public static bool IsInitialized
    {
        get { return controller != null; }
    }

    /// <summary>Registers every product with the store; the store answers on a later frame.</summary>
    public static void Initialize()
    {
        controller = null;
        purchaseCallbacks.Clear();
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (IAP product in Enum.GetValues(typeof(IAP)))
            builder.AddProduct(ProductId(product), SubscriptionIAPController.IsSubscriptionProduct(product) ? ProductType.Subscription : ProductType.Consumable);
        UnityPurchasing.Initialize(listener, builder);
    }

    /// <summary>The product's ID in the store.</summary>
    public static string ProductId(IAP product)
    {
        return product.ToString();
    }

    /// <summary>
    /// Asks the store to buy the product; onPurchased runs with it once the store took payment.
    /// </summary>
    public static void Purchase(IAP product, Action<IAP> onPurchased = null)
    {
        if (controller == null)
        {
            UISimplePopup.CreatePopup("UI_POPUP/IAP_UNAVAILABLE_TITLE", "UI_POPUP/IAP_UNAVAILABLE_BODY");
            return;
        }
        purchaseCallbacks[product] = onPurchased;
        controller.InitiatePurchase(ProductId(product));
    }

    /// <summary>Tells the store rows that the balance changed what the products give.</summary>
    public static void UpdateCurrencySubscribers()
    {
        if (OnCurrencyUpdated != null)
            OnCurrencyUpdated();
    }

    public void OnInitialized(IStoreController storeController, IExtensionProvider extensions)
    {
        controller = storeController;
        SubscriptionIAPController.UpdateFromStore(controller.products);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogWarning("IAP: the store could not start: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent)
    {
        Product product = purchaseEvent.purchasedProduct;
        IAP iap;
        // A product the game does not sell, or one without the store's receipt, is not paid for.
        if (!Enum.TryParse(product.definition.id, out iap) || !product.hasReceipt)
        {
            OnPurchaseFailed(product, PurchaseFailureReason.SignatureInvalid);
            return PurchaseProcessingResult.Complete;
        }
        RecordsController.IncrementRecord(Record.IAPsPurchasedValid);
        if (SubscriptionIAPController.IsSubscriptionProduct(iap) && controller != null)
            SubscriptionIAPController.UpdateFromStore(controller.products);
        AudioManager.Play(ResourceManager.AudioLabel.IAPBuy);
        Action<IAP> purchased;
        if (purchaseCallbacks.TryGetValue(iap, out purchased))
        {
            purchaseCallbacks.Remove(iap);
            if (purchased != null)
                purchased(iap);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        IAP iap;
        if (Enum.TryParse(product.definition.id, out iap))
            purchaseCallbacks.Remove(iap);
        Analytics.LogEvent(AnalyticsEvent.Error, new Dictionary<string, object>
        {
            { "content", "IAPController" },
            { "type", "PurchaseFailed" },
            { "error", product.definition.id + ": " + failureReason },
        });
        UISimplePopup.CreatePopup("UI_POPUP/IAP_FAILED_TITLE", "UI_POPUP/IAP_FAILED_BODY");
    }
}
