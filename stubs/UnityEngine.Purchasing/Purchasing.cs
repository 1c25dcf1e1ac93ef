// Stand-in for Unity IAP (UnityEngine.Purchasing): UnityPurchasing.Initialize with a
// ConfigurationBuilder of products and an IStoreListener, the store controller, products and the
// subscription check. There is no app store here: every purchase fails (OnPurchaseFailed with
// PurchasingUnavailable) and no subscription is active, unless a test's own call
// (UnityPurchasing.StandIn.PayNextPurchase) lets one purchase pay. Answers reach the listener on a
// later frame through a hidden runner.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, Subscription }
    public enum InitializationFailureReason { NoProductsAvailable }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, SignatureInvalid }
    public enum PurchaseProcessingResult { Complete }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, bool availableToPurchase)
        {
            this.definition = definition;
            this.availableToPurchase = availableToPurchase;
        }

        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; private set; }
        /// <summary>Set only by a purchase that paid.</summary>
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
        internal DateTime purchaseDate;
        internal DateTime expireDate;
    }

    public class ProductCollection
    {
        readonly List<Product> products;
        internal ProductCollection(List<Product> products) { this.products = products; }

        public Product[] all { get { return products.ToArray(); } }
        public Product WithID(string id) { return products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    /// <summary>The store's platform extensions; the stand-in store has none.</summary>
    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (definitions.All(d => d.id != id)) definitions.Add(new ProductDefinition(id, type));
            return this;
        }

        internal List<ProductDefinition> Definitions { get { return definitions; } }
    }

    /// <summary>Yes/no answers of the subscription check.</summary>
    public enum Result { True, False }

    /// <summary>Reads a subscription product's state: active only from a purchase that paid, until its end.</summary>
    public class SubscriptionManager
    {
        readonly Product product;

        public SubscriptionManager(Product product, string intro_json) { this.product = product; }

        public SubscriptionInfo getSubscriptionInfo()
        {
            if (product == null || product.definition.type != ProductType.Subscription) throw new InvalidOperationException("Not a subscription product.");
            return new SubscriptionInfo(product);
        }
    }

    public class SubscriptionInfo
    {
        readonly Product product;
        internal SubscriptionInfo(Product product) { this.product = product; }

        public Result isSubscribed() { return product.hasReceipt && DateTime.UtcNow < product.expireDate ? Result.True : Result.False; }
        /// <summary>DateTime.MinValue when never bought.</summary>
        public DateTime getPurchaseDate() { return product.purchaseDate; }
        /// <summary>DateTime.MinValue when never bought.</summary>
        public DateTime getExpireDate() { return product.expireDate; }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// The store answers on a later frame: OnInitialized with the builder's products, or
        /// OnInitializeFailed(NoProductsAvailable) when the builder has none.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.Definitions.Select(d => new Product(d, true)).ToList());
            Store.Later(() =>
            {
                if (store.products.all.Length == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(store, store);
            });
        }

        /// <summary>Hooks for tests (a test's own calls; the game never calls these).</summary>
        public static class StandIn
        {
            /// <summary>
            /// The next purchase of this product pays: ProcessPurchase gets it with a receipt. A
            /// subscription paid this way is active for subscriptionDays from now.
            /// </summary>
            public static void PayNextPurchase(string productId, int subscriptionDays = 0)
            {
                Store.armed[productId] = subscriptionDays;
            }

            /// <summary>Forgets armed payments and pending answers.</summary>
            public static void Reset() { Store.Reset(); }
        }
    }

    /// <summary>The store the listener talks to: purchases fail unless a test armed a payment.</summary>
    sealed class Store : IStoreController, IExtensionProvider
    {
        internal static readonly Dictionary<string, int> armed = new Dictionary<string, int>();
        readonly IStoreListener listener;

        internal Store(IStoreListener listener, List<Product> products)
        {
            this.listener = listener;
            this.products = new ProductCollection(products);
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId) ?? new Product(new ProductDefinition(productId, ProductType.Consumable), false);
            if (!product.availableToPurchase) { Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable)); return; }
            if (!armed.TryGetValue(productId, out int days)) { Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable)); return; }
            armed.Remove(productId);
            Later(() =>
            {
                product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + Guid.NewGuid().ToString("N") + "\",\"Payload\":\"\"}";
                product.purchaseDate = DateTime.UtcNow;
                product.expireDate = product.purchaseDate.AddDays(days);
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            });
        }

        // The answer queue, stepped by a hidden runner once per frame.
        static readonly List<(int frame, Action answer)> queue = new List<(int, Action)>();
        static Runner runner;

        sealed class Runner : MonoBehaviour
        {
            void Update() { Step(); }
        }

        internal static void Reset()
        {
            armed.Clear();
            queue.Clear();
        }

        internal static void Later(Action answer)
        {
            if (!runner)
            {
                // No runner: first use, or StandInPlayer.Reset() dropped the world with its pending answers.
                queue.Clear();
                GameObject go = new GameObject("[UnityPurchasing]");
                go.hideFlags = HideFlags.HideAndDontSave;
                runner = go.AddComponent<Runner>();
            }
            queue.Add((Time.frameCount, answer));
        }

        /// <summary>Runs the answers queued on an earlier frame, in order.</summary>
        static void Step()
        {
            int frame = Time.frameCount;
            var due = queue.Where(q => q.frame < frame).ToList();
            queue.RemoveAll(q => q.frame < frame);
            foreach (var q in due)
            {
                try { q.answer(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
