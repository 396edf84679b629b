// Stand-in for Unity's In-App Purchasing package (UnityEngine.Purchasing), headless: the store initialises with the products asked for and answers unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public interface IPurchasingModule
    {
    }

    /// <summary>The default store module; here it only stands for "the store of this device".</summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class Product
    {
        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; private set; }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    /// <summary>Collects the products the game asks the store for.</summary>
    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> added = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        /// <summary>The products added so far, in order.</summary>
        public IList<ProductDefinition> products
        {
            get { return added.AsReadOnly(); }
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>Adding an id that is already there replaces its type.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            added.RemoveAll(p => p.id == id);
            added.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Initialises at once (inside this call): the listener's OnInitialized receives a store
        /// controller holding exactly the builder's products. It never fails.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<string> ids = new List<string>();
            foreach (ProductDefinition definition in builder.products)
            {
                ids.Add(definition.id);
            }
            Debug.Log("UnityPurchasing.Initialize(" + string.Join(", ", ids) + ")");
            listener.OnInitialized(new StoreController(listener, builder.products), new StoreExtensionProvider());
        }
    }

    /// <summary>
    /// The stand-in store. Nobody pays here: InitiatePurchase answers the listener with
    /// OnPurchaseFailed (PaymentDeclined, or ProductUnavailable for an id that was never added)
    /// and never calls ProcessPurchase — unless a test has set TestAnswersPaid.
    /// </summary>
    public class StoreController : IStoreController
    {
        /// <summary>
        /// For tests only; nothing in the program sets it. While true, a purchase of a known
        /// product is answered paid: the listener's ProcessPurchase is called with it.
        /// </summary>
        public static bool TestAnswersPaid = false;

        private readonly IStoreListener listener;
        private readonly List<Product> held = new List<Product>();

        internal StoreController(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            this.listener = listener;
            foreach (ProductDefinition definition in definitions)
            {
                held.Add(new Product(definition));
            }
        }

        public void InitiatePurchase(string productId)
        {
            Product product = held.Find(p => p.definition.id == productId);
            if (product == null)
            {
                Debug.Log("Store: InitiatePurchase(" + productId + ") -> failed, ProductUnavailable");
                listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable);
            }
            else if (TestAnswersPaid)
            {
                Debug.Log("Store: InitiatePurchase(" + productId + ") -> paid (test switch)");
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                Debug.Log("Store: InitiatePurchase(" + productId + ") -> failed, PaymentDeclined");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }

    internal class StoreExtensionProvider : IExtensionProvider
    {
        private readonly AppleExtensions apple = new AppleExtensions();

        /// <summary>Gives the Apple extension when asked for it (or a type it implements), else null.</summary>
        public T GetExtension<T>() where T : IStoreExtension
        {
            if (apple is T)
            {
                return (T)(object)apple;
            }
            return default(T);
        }
    }

    internal class AppleExtensions : IAppleExtensions
    {
        private Action<Product> deferredListener;

        /// <summary>The restore succeeds and finds nothing: callback(true), no ProcessPurchase.</summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("Store: RestoreTransactions() -> nothing to restore");
            if (callback != null)
            {
                callback(true);
            }
        }

        /// <summary>Kept, never called: no purchase is ever deferred here.</summary>
        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
            deferredListener = callback;
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    // Imported by PurchaseManager.cs, nothing used from it. A namespace is only visible from
    // another assembly through a type declared in it, hence this unused internal placeholder.
    internal static class SecurityPlaceholder
    {
    }
}
