// Stand-in for Unity IAP's (UnityEngine.Purchasing) product types: Product, its definition and store metadata,
// the product collection and the purchase event arguments.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// A product as the store knows it.
    /// </summary>
    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }

        internal Product(ProductDefinition definition, ProductMetadata metadata, bool availableToPurchase)
        {
            this.definition = definition;
            this.metadata = metadata;
            this.availableToPurchase = availableToPurchase;
        }
    }

    /// <summary>
    /// A product's id and its id in the store.
    /// </summary>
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

    /// <summary>
    /// What the store tells about a product (title, description, price).
    /// </summary>
    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }
        public decimal localizedPrice { get; private set; }

        internal ProductMetadata(string priceString, string title, string description, decimal price)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            localizedDescription = description;
            localizedPrice = price;
        }
    }

    /// <summary>
    /// The store's products, in the order they were added.
    /// </summary>
    public class ProductCollection
    {
        private List<Product> list;

        internal ProductCollection(List<Product> products)
        {
            list = products;
        }

        public Product[] all
        {
            get { return list.ToArray(); }
        }

        public Product WithID(string id)
        {
            return list.Find(p => p.definition.id == id);
        }
    }

    /// <summary>
    /// A purchase the store completed.
    /// </summary>
    public class PurchaseEventArgs
    {
    }
}
