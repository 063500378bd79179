// Stand-in for Unity IAP, the in-app billing (UnityEngine.Purchasing). No store is reached and nothing is paid:
// a purchase ends in OnPurchaseFailed and a restore finds nothing, unless a test's own call has put the
// product in UnityPurchasing.Paid (internal, visible to the tests alone); then both end in ProcessPurchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    // A product's id in each store.
    public class IDs : Dictionary<string, string>
    {
        public new void Add(string id, string store) => this[store] = id;
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => this.all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason reason);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        // A product added twice is one product.
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            if (this.products.WithID(id) == null)
            {
                // storeSpecificId is always the GooglePlay entry here, and IDs without one throw
                // KeyNotFoundException; Unity IAP uses the id for the store it runs on.
                this.products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = storeIDs[GooglePlay.Name] } });
            }
            return this;
        }
    }

    public static class UnityPurchasing
    {
        internal static readonly HashSet<string> Paid = new HashSet<string>();

        /// <summary>
        /// Calls OnInitialized at once, inside Initialize, with the same object as controller and
        /// extensions; Unity IAP returns first and calls back later, or calls OnInitializeFailed
        /// when the store can't be reached.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Console.WriteLine("[billing] store opened with " + builder.products.all.Count + " products");
            Store store = new Store { listener = listener, products = builder.products };
            listener.OnInitialized(store, store);
        }

        private sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            internal IStoreListener listener;

            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(Product product)
            {
                bool paid = Paid.Contains(product.definition.id);
                Console.WriteLine("[billing] " + product.definition.id + (paid ? ": paid" : ": not paid"));
                if (paid)
                {
                    this.listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    this.listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }

            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

            public void RestoreTransactions(Action<bool> callback)
            {
                Console.WriteLine("[billing] restore: " + string.Join(", ", Paid));
                foreach (Product product in this.products.all.Where(p => Paid.Contains(p.definition.id)))
                {
                    this.listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                callback(true);
            }
        }
    }
}
