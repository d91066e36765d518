// Stand-in for the app store behind Unity IAP (UnityEngine.Purchasing), in its shape: a listener,
// initialisation with the products, purchase, receipt and restore. It answers unpaid: a purchase is
// declined and a restore finds nothing. Only a test's own call to AcceptPurchasesInTest makes it
// take a purchase; the receipts it then holds last until the process ends or the test turns it off.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool hasReceipt => UnityPurchasing.receipts.Contains(definition.id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id });
            return this;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
        /// <summary>Processes each purchase the store holds again, then reports whether the restore ran.</summary>
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        internal static readonly HashSet<string> receipts = new HashSet<string>();
        static bool accepting;

        /// <summary>For a test's own use only: true makes the store take purchases; false answers unpaid again and drops the receipts.</summary>
        public static void AcceptPurchasesInTest(bool accept)
        {
            accepting = accept;
            if (!accept) receipts.Clear();
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener };
            store.products.all.AddRange(builder.products.Select(d => new Product { definition = d }));
            listener.OnInitialized(store);
        }

        class Store : IStoreController
        {
            internal IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(string productId)
            {
                var product = products.WithID(productId);
                if (!accepting)
                {
                    Console.WriteLine("Store: purchase of " + productId + " declined");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                Console.WriteLine("Store: " + productId + " bought");
                receipts.Add(productId);
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                var held = products.all.Where(p => p.hasReceipt).ToList();
                Console.WriteLine("Store: restore found " + held.Count + " purchase(s)");
                foreach (var product in held) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                callback(true);
            }
        }
    }
}
