// Stand-in for the store billing library (UnityEngine.Purchasing): there is no store. Initialize
// answers at once with OnInitialized and the products the builder registered; every purchase
// answers unpaid (OnPurchaseFailed with PaymentDeclined). Only a test may make the next purchase
// succeed, by calling StandInStore.PayNextPurchase().
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        DuplicateTransaction
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class IDs : IEnumerable
    {
        private readonly Dictionary<string, string> idByStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                idByStore[store] = id;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return idByStore.GetEnumerator();
        }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The type and store IDs are ignored, so the store-specific id is always the id given;
            // Unity IAP takes it from the IDs for the current store.
            products.Add(new Product(new ProductDefinition(id, id)));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }

        internal ProductDefinition(string id, string storeSpecificId)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        /// <summary>
        /// Always true here; in Unity IAP it depends on what the store reports.
        /// </summary>
        public bool availableToPurchase { get { return true; } }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> all;

        internal ProductCollection(List<Product> all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // The listener hears OnInitialized before Initialize returns; Unity IAP initialises
            // asynchronously and calls the listener later.
            StandInStore store = new StandInStore(listener, new ProductCollection(builder.products));
            listener.OnInitialized(store, store);
        }
    }

    // The stand-in store itself: the controller and the extensions that Initialize hands over.
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private static bool payNextPurchase;

        private readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        // For tests only: the next purchase succeeds (ProcessPurchase) instead of answering unpaid.
        public static void PayNextPurchase()
        {
            payNextPurchase = true;
        }

        public void InitiatePurchase(Product product)
        {
            // The listener hears the result before InitiatePurchase returns, and ProcessPurchase's
            // return value is ignored; Unity IAP answers later and keeps a purchase returned as
            // Pending until it is confirmed.
            if (payNextPurchase)
            {
                payNextPurchase = false;
                Debug.Log("[store stand-in] purchase paid (test): " + product.definition.id);
                listener.ProcessPurchase(new PurchaseEventArgs(product));
                return;
            }
            Debug.Log("[store stand-in] purchase not paid: " + product.definition.id);
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>()
        {
            return (T)(object)this;
        }

        // Nothing was ever bought, so there is nothing to restore.
        public void RestoreTransactions(Action<bool> callback)
        {
            callback(true);
        }
    }
}
