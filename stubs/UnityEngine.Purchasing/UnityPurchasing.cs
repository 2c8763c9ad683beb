// Stand-in for Unity IAP's (UnityEngine.Purchasing) set-up and store: ConfigurationBuilder, StandardPurchasingModule,
// UnityPurchasing.Initialize and the store behind it. The store is a billing stand-in: it initialises with the products
// it is given (it knows no prices: 0, empty price text), and a purchase fails as declined (PaymentDeclined).
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The standard store module.
    /// </summary>
    public class StandardPurchasingModule
    {
        private static StandardPurchasingModule instance;

        public static StandardPurchasingModule Instance()
        {
            if (instance == null)
                instance = new StandardPurchasingModule();
            return instance;
        }
    }

    /// <summary>
    /// Collects the products to register with the store.
    /// </summary>
    public class ConfigurationBuilder
    {
        internal List<ProductDefinition> Products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new ProductDefinition(id, id));
            return this;
        }
    }

    /// <summary>
    /// Starts the store.
    /// </summary>
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.Products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.Products)
            {
                products.Add(new Product(definition, new ProductMetadata(string.Empty, definition.id, string.Empty, 0m), true));
            }
            StandInStore store = new StandInStore(listener, new ProductCollection(products));
            listener.OnInitialized(store, store);
        }
    }

    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private IStoreListener listener;

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            Debug.Log(string.Format("Store >> purchase {0}: declined", product.definition.id));
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        // consumables are never restored, and nothing else is sold here
        public void RestoreTransactions(Action<bool> callback)
        {
            callback(true);
        }
    }
}
