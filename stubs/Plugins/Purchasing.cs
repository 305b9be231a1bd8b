// Stand-in for the in-app store plug-in (UnityEngine.Purchasing). It builds one product per
// AddProduct, with no store listing, and answers unpaid: a purchase fails. Only a test's own call
// to StoreStandIn.PayForTest switches it to complete purchases.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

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

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public interface IStoreConfiguration
    {
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public enum ProductType
    {
        Consumable,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown,
    }

    public enum FakeStoreUIMode
    {
        StandardUser,
    }

    public sealed class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public sealed class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = string.Empty;
        public string localizedTitle { get; internal set; } = string.Empty;
        public string localizedDescription { get; internal set; } = string.Empty;
        public string isoCurrencyCode { get; internal set; } = string.Empty;
        public decimal localizedPrice { get; internal set; }
    }

    public sealed class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        /// <summary>No store listing is had here, so no product is offered for sale.</summary>
        public bool availableToPurchase { get { return false; } }
        public string receipt { get; internal set; }
    }

    public sealed class ProductCollection
    {
        public Product[] all { get; internal set; }
    }

    public sealed class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public sealed class IDs : IEnumerable
    {
        readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

        public void Add(string id, string store)
        {
            ids.Add(new KeyValuePair<string, string>(store, id));
        }

        public IEnumerator GetEnumerator()
        {
            return ids.GetEnumerator();
        }
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public sealed class StandardPurchasingModule
    {
        public FakeStoreUIMode useFakeStoreUIMode;

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public sealed class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            // The module is ignored here and a blank builder is returned.
            return new ConfigurationBuilder();
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            return (T)(object)new StoreStandIn();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The product type and the store IDs are dropped here, so each product keeps only its
            // id.
            definitions.Add(new ProductDefinition { id = id });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Answers at once, before Initialize returns, and never calls OnInitializeFailed, unlike
        /// the engine's in-app store, which answers later. Every product gets an empty listing,
        /// with blank price strings and a zero price.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = builder.definitions.ConvertAll(d => new Product { definition = d, metadata = new ProductMetadata() });
            var store = new StoreStandIn { listener = listener, collection = new ProductCollection { all = products.ToArray() } };
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>The store itself: controller, extensions and configuration in one.</summary>
    public sealed class StoreStandIn : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayConfiguration
    {
        static bool pays;
        internal IStoreListener listener;
        internal ProductCollection collection;
        internal Action<Product> deferredListener;

        /// <summary>For tests only: makes the store complete purchases (true) or refuse them (false).</summary>
        public static void PayForTest(bool value)
        {
            pays = value;
        }

        internal static void Reset()
        {
            pays = false;
        }

        public ProductCollection products { get { return collection; } }

        /// <summary>The store answers at the end of the frame, as a real store answers later.</summary>
        public void InitiatePurchase(Product product)
        {
            Debug.Log("store: purchase of " + product.definition.id + " asked");
            Engine.Later(() =>
            {
                if (pays)
                {
                    product.receipt = "test receipt " + product.definition.id;
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    Engine.Out.WriteLine("store: " + product.definition.id + " not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            });
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
            deferredListener = callback;
        }

        /// <summary>
        /// The key is ignored here, so no receipt is checked against it.
        /// </summary>
        public void SetPublicKey(string key)
        {
        }
    }
}
