// Plain stand-in for Unity IAP's classic IStoreListener API (UnityEngine.Purchasing), written for this project
// from what GemShopController calls. There is no store behind it: products are the ones the ConfigurationBuilder
// was given, always available, and a purchase answers unpaid (a declined payment) unless a test has set
// StandardPurchasingModule.TestPaysPurchases, in which case the product is delivered through ProcessPurchase.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
    }

    public enum PurchaseProcessingResult
    {
        Pending = 1,
    }

    public enum PurchaseFailureReason
    {
        UserCancelled,
        PaymentDeclined,
    }

    /// <summary>The stand-in always initializes, so no reason is ever given.</summary>
    public enum InitializationFailureReason
    {
    }

    public class StandardPurchasingModule
    {
        /// <summary>
        /// Test-only switch: when true, a purchase is paid and handed to ProcessPurchase; otherwise it
        /// fails with PaymentDeclined. Only a test's own code may set it; the game and the host never do.
        /// </summary>
        public static bool TestPaysPurchases;

        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(new ProductDefinition(id), new ProductMetadata(PriceStringOf(id))));
            return this;
        }

        /// <summary>No store answers with a price, so the label names the product and says so.</summary>
        static string PriceStringOf(string id)
        {
            return id + " (no store)";
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Calls back OnInitialized at once with a store holding the builder's products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new StoreController(listener, builder.products), new ExtensionProvider());
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);

        void ConfirmPendingPurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : class;
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition
    {
        public string id { get; }

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; }

        internal ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }

        public ProductMetadata metadata { get; }

        public bool availableToPurchase { get; }

        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = new List<Product>(products);
        }

        /// <summary>The product with that id, or null.</summary>
        public Product WithID(string id)
        {
            return products.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    class StoreController : IStoreController
    {
        readonly IStoreListener listener;
        // Paid purchases the listener answered Pending and has not confirmed yet.
        readonly List<Product> pending = new List<Product>();

        public ProductCollection products { get; }

        internal StoreController(IStoreListener listener, List<Product> products)
        {
            this.listener = listener;
            this.products = new ProductCollection(products);
        }

        public void InitiatePurchase(Product product)
        {
            if (!StandardPurchasingModule.TestPaysPurchases)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
                pending.Add(product);
        }

        public void ConfirmPendingPurchase(Product product)
        {
            pending.Remove(product);
        }
    }

    class ExtensionProvider : IExtensionProvider
    {
        readonly AppleExtensions apple = new AppleExtensions();

        public T GetExtension<T>() where T : class
        {
            return apple as T;
        }
    }

    class AppleExtensions : IAppleExtensions
    {
        /// <summary>Every product is consumable, so there is nothing to restore; the restore itself succeeds.</summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            callback?.Invoke(true);
        }
    }
}
