// Stands in for Unity IAP (UnityEngine.Purchasing), the app store's billing service: it keeps the
// products it is given and answers every purchase UNPAID (OnPurchaseFailed, PaymentDeclined), printing
// what it gets. Only a test's own call may set UnityPurchasing.TestPays; then it pays with a receipt.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }

    public enum PurchaseProcessingResult { Complete }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class ProductMetadata
    {
        // The stand-in store has no price list: every product answers 0.99 USD.
        public decimal localizedPrice = 0.99m;
        public string isoCurrencyCode = "USD";
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public string receipt;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public class ConfigurationBuilder
    {
        internal readonly Dictionary<string, Product> products = new Dictionary<string, Product>();

        public static ConfigurationBuilder Instance() => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products[id] = new Product { definition = new ProductDefinition { id = id, type = type } };
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Set only by tests: the store then pays. Nothing in the game or the example sets it.</summary>
        public static bool TestPays;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Console.WriteLine("[Billing] initialized with " + builder.products.Count + " products");
            listener.OnInitialized(new StoreController { listener = listener, products = builder.products });
        }

        private class StoreController : IStoreController
        {
            public IStoreListener listener;
            public Dictionary<string, Product> products;

            public void InitiatePurchase(string productId)
            {
                Product product;
                if (!products.TryGetValue(productId, out product))
                {
                    Console.WriteLine("[Billing] purchase of " + productId + ": no such product");
                    listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                }
                else if (!TestPays)
                {
                    Console.WriteLine("[Billing] purchase of " + productId + ": UNPAID (payment declined)");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    Console.WriteLine("[Billing] purchase of " + productId + ": paid (test)");
                    product.receipt = "test-receipt-" + productId;
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
            }
        }
    }
}
