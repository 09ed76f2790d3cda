// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing stand-in, not a store. It initialises
// with the products the game configures and answers every purchase unpaid (the purchase fails).
// Only a test's own call to UnityPurchasing.ApprovePurchasesInTest makes it approve. Prices are
// what a store console would hold: UnityPurchasing.Prices, set by the start. Without a network
// (AMUtils.AMNetwork.Connected off) initialising waits and never answers, as Unity IAP does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum Result { True, False, Unsupported }

    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class MacAppStore { public const string Name = "MacAppStore"; }
    public static class WindowsStore { public const string Name = "WinRT"; }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (var s in stores) ids[s] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return ids.GetEnumerator(); }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString; localizedTitle = title; localizedDescription = description;
            isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice;
        }
        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }
        public string isoCurrencyCode { get; private set; }
        public decimal localizedPrice { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get { return true; } }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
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
        internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
        public Product purchasedProduct { get; private set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        ConfigurationBuilder() { }
        /// <summary>
        /// The purchasing modules are ignored in this stub, unlike Unity IAP, whose modules choose
        /// the store that gets used.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        /// <summary>
        /// The store IDs are dropped in this stub. Each product keeps only its own id, unlike Unity
        /// IAP, which maps it to each store's id. A second AddProduct call with the same id
        /// replaces the first definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void RefreshAppReceipt(Action<string> successCallback, Action errorCallback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public static class UnityPurchasing
    {
        /// <summary>The price string of each product id, as a store console would give it.</summary>
        public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
        static bool approve;

        /// <summary>Only for a test's own call: while on, purchases are approved.</summary>
        public static void ApprovePurchasesInTest(bool on) { approve = on; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (!AMUtils.AMNetwork.IsConnected())
            {
                Debug.Log("Billing: no network, waiting");
                return;
            }
            if (builder.definitions.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var products = builder.definitions.Select(d =>
            {
                string price;
                Prices.TryGetValue(d.id, out price);
                // The title, description and currency are fixed here: the title is the product id,
                // the description is empty and the currency is USD. In Unity IAP these come from
                // the store.
                return new Product(d, new ProductMetadata(price ?? "", d.id, "", "USD", ParsePrice(price)));
            }).ToList();
            var store = new Store(listener, products);
            listener.OnInitialized(store, store);
        }

        static decimal ParsePrice(string price)
        {
            if (string.IsNullOrEmpty(price)) return 0m;
            // Only digits and dots are kept, so a comma-decimal price such as "1,99" becomes "199"
            // and parses as 199. A price with no digits gives 0.
            var digits = new string(price.Where(c => char.IsDigit(c) || c == '.').ToArray());
            decimal d;
            return decimal.TryParse(digits, NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0m;
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            readonly ProductCollection collection;

            public Store(IStoreListener listener, List<Product> products)
            {
                this.listener = listener;
                collection = new ProductCollection(products);
            }

            public ProductCollection products { get { return collection; } }

            public void InitiatePurchase(Product product)
            {
                if (product == null) return;
                if (!approve)
                {
                    Debug.Log("Billing: purchase of " + product.definition.id + " not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = Guid.NewGuid().ToString("N");
                product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\",\"PurchaseDate\":\"" + DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture) + "\"}";
                // The returned PurchaseProcessingResult is ignored in this stub. Unity IAP keeps a
                // Pending purchase open and delivers it again until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

            public void RestoreTransactions(Action<bool> callback)
            {
                foreach (var p in collection.all.Where(p => p.hasReceipt && p.definition.type != ProductType.Consumable))
                    listener.ProcessPurchase(new PurchaseEventArgs(p));
                Debug.Log("Billing: purchases restored");
                callback(true);
            }

            public void RefreshAppReceipt(Action<string> successCallback, Action errorCallback)
            {
                successCallback(string.Join("\n", collection.all.Where(p => p.hasReceipt).Select(p => p.receipt)));
            }
        }
    }

    public class SubscriptionInfo
    {
        readonly DateTime purchaseDate;
        internal SubscriptionInfo(DateTime purchaseDate) { this.purchaseDate = purchaseDate; }
        public DateTime getPurchaseDate() { return purchaseDate; }
        /// <summary>The stand-in store renews nothing on its own.</summary>
        public Result isAutoRenewing() { return Result.False; }
        /// <summary>
        /// The remaining time is always zero in this stub, unlike Unity IAP, which reports the time
        /// left in the subscription period.
        /// </summary>
        public TimeSpan getRemainingTime() { return TimeSpan.Zero; }
    }

    /// <summary>Reads the purchase date from the stand-in store's receipt.</summary>
    public class SubscriptionManager
    {
        readonly Product product;
        readonly string receipt;

        /// <summary>
        /// intro_json is ignored in this stub.
        /// </summary>
        public SubscriptionManager(Product product, string intro_json)
        {
            this.product = product;
            receipt = product.receipt;
        }

        public SubscriptionInfo getSubscriptionInfo()
        {
            if (product.definition.type != ProductType.Subscription) throw new InvalidOperationException("not a subscription");
            const string key = "\"PurchaseDate\":\"";
            int i = receipt == null ? -1 : receipt.IndexOf(key, StringComparison.Ordinal);
            if (i < 0) throw new FormatException("receipt has no purchase date");
            int start = i + key.Length;
            var text = receipt.Substring(start, receipt.IndexOf('"', start) - start);
            return new SubscriptionInfo(DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
        }
    }
}
