// Stand-in for Unity IAP (UnityEngine.Purchasing): the store, its products and the listener's calls.
// No network and no payment: the store answers a purchase on the next frame, unpaid
// (OnPurchaseFailed) unless a test's own call has set StandardPurchasingModule.TestPays.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        UserCancelled
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public interface IPurchasingModule
    {
    }

    public interface IStoreConfiguration
    {
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly Product[] products;

        internal ProductCollection(Product[] products)
        {
            this.products = products;
        }

        public Product[] all
        {
            get { return products; }
        }

        public Product WithID(string id)
        {
            return Array.Find(products, p => p.definition.id == id);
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

    /// <summary>Store ids per store, filled with collection initialisers: { id, storeName }.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
                ids[store] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        /// <summary>
        /// Not Unity's: when true the store takes payment and hands the product over with a receipt.
        /// Only a test's own call may set this; nothing in the game or the host sets it.
        /// </summary>
        public static bool TestPays;

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        private readonly GooglePlayConfiguration googlePlay = new GooglePlayConfiguration();

        /// <summary>Host-only (not Unity's): the key given through IGooglePlayConfiguration.SetPublicKey.</summary>
        public string googlePublicKey
        {
            get { return googlePlay.key; }
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The per-store ids are ignored, so each product is known only by its own id; Unity IAP
        /// uses the id given for the store in use.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            // Every T is served by the one Google Play configuration, so asking for another
            // store's configuration throws InvalidCastException here, where Unity IAP returns that
            // store's own configuration.
            return (T)(object)googlePlay;
        }

        private class GooglePlayConfiguration : IGooglePlayConfiguration
        {
            public string key;

            public void SetPublicKey(string key)
            {
                this.key = key;
            }
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Host-only (not Unity's): the builder of the last Initialize call.</summary>
        public static ConfigurationBuilder LastBuilder;

        /// <summary>Initialises the listener at once with the builder's products, each priced "$0.99".</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            LastBuilder = builder;
            if (builder.definitions.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Product[] products = builder.definitions.ConvertAll(d => new Product
            {
                definition = d,
                metadata = new ProductMetadata { localizedPriceString = "$0.99" },
                availableToPurchase = true
            }).ToArray();
            listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new ExtensionProvider());
        }

        private class ExtensionProvider : IExtensionProvider
        {
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener listener;
            private int transaction;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            // The store answers on the next frame, as a real store answers later.
            public void InitiatePurchase(Product product)
            {
                bool paid = StandardPurchasingModule.TestPays;
                Input.Schedule(Time.frameCount + 1, () =>
                {
                    try
                    {
                        Answer(product, paid);
                    }
                    catch (Exception e)
                    {
                        Engine.Report(e, listener as MonoBehaviour, "store callback");
                    }
                });
            }

            private void Answer(Product product, bool paid)
            {
                if (!paid)
                {
                    // Every unpaid purchase reports UserCancelled; the real store also reports
                    // other reasons, such as a declined payment or an unavailable product.
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                    return;
                }
                // A made-up receipt: the validator refuses it, as it refuses every receipt here.
                product.receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"test." + (++transaction) + "\",\"Payload\":\"\"}";
                // The listener's result is ignored; in Unity IAP a Pending result keeps the
                // purchase open until it is confirmed later.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }
    }
}
