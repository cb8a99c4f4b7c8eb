// Stand-in for the Unity IAP SDK (UnityEngine.Purchasing): a store that is never paid. Initialize
// answers on the next frame with the products that were added; every purchase fails with
// PaymentDeclined on the next frame, unless a test called StoreStandIn.PayNextPurchase first.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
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
        public decimal localizedPrice { get; private set; }
        public string isoCurrencyCode { get; private set; }

        public ProductMetadata(decimal localizedPrice, string isoCurrencyCode)
        {
            this.localizedPrice = localizedPrice;
            this.isoCurrencyCode = isoCurrencyCode;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        /// <summary>Price 0 and currency "" until a paid purchase of it sets them.</summary>
        public ProductMetadata metadata { get; internal set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(0m, "");
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> _products = new List<Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (var definition in definitions)
            {
                _products.Add(new Product(definition));
            }
        }

        internal int Count
        {
            get { return _products.Count; }
        }

        /// <summary>The product with this id, or null.</summary>
        public Product WithID(string id)
        {
            foreach (var product in _products)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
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

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return _instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Definitions = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            // The module argument is ignored here, and every call gives a new builder with no
            // products.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // A second AddProduct with the same id replaces the first, as a set of products would.
            Definitions.RemoveAll(d => d.id == id);
            Definitions.Add(new ProductDefinition(id, type));
            Debug.Log("[UnityIAP] AddProduct " + id + " " + type);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null || builder == null)
            {
                Debug.LogError("[UnityIAP] Initialize needs a listener and a builder");
                return;
            }

            var controller = new StandInStoreController(listener, builder.Definitions);
            StoreStandIn.Products.Clear();
            foreach (var definition in builder.Definitions)
            {
                StoreStandIn.Products.Add(definition.id);
            }
            Debug.Log("[UnityIAP] Initialize with " + builder.Definitions.Count + " products, answer next frame");

            Engine.Post(() =>
            {
                // In this stub, initialization fails only when no product was added. Real Unity
                // IAP can also fail with PurchasingUnavailable or AppNotKnown, which this stub
                // never gives.
                if (controller.products.Count == 0)
                {
                    Debug.Log("[UnityIAP] OnInitializeFailed NoProductsAvailable");
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                Debug.Log("[UnityIAP] OnInitialized");
                listener.OnInitialized(controller, new StandInExtensionProvider());
            });
        }
    }

    /// <summary>
    /// What a test or a run reads back from the store stand-in, and the one way to have a purchase paid.
    /// </summary>
    public static class StoreStandIn
    {
        /// <summary>The product id of every InitiatePurchase, in order.</summary>
        public static readonly List<string> Purchases = new List<string>();

        /// <summary>The product ids the last Initialize was given.</summary>
        public static readonly List<string> Products = new List<string>();

        private static bool _payNext;
        private static decimal _nextPrice;
        private static string _nextCurrency;

        /// <summary>The next purchase of a known product succeeds, at this price and currency.</summary>
        public static void PayNextPurchase(decimal price, string currency)
        {
            _payNext = true;
            _nextPrice = price;
            _nextCurrency = currency;
            Debug.Log("[UnityIAP] the next purchase will be paid: " + price + " " + currency);
        }

        internal static bool TakePayment(out decimal price, out string currency)
        {
            price = _nextPrice;
            currency = _nextCurrency;
            if (!_payNext)
            {
                return false;
            }
            _payNext = false;
            return true;
        }
    }

    internal class StandInExtensionProvider : IExtensionProvider
    {
    }

    internal class StandInStoreController : IStoreController
    {
        private readonly IStoreListener _listener;
        private readonly ProductCollection _products;

        public StandInStoreController(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            _listener = listener;
            _products = new ProductCollection(definitions);
        }

        public ProductCollection products
        {
            get { return _products; }
        }

        public void InitiatePurchase(string productId)
        {
            StoreStandIn.Purchases.Add(productId);
            Product product = _products.WithID(productId);

            if (product == null)
            {
                // Not in the store: answered with a product of that id that the collection does not hold.
                Debug.Log("[UnityIAP] InitiatePurchase " + productId + " -> ProductUnavailable next frame");
                var unknown = new Product(new ProductDefinition(productId, ProductType.Consumable));
                Engine.Post(() => _listener.OnPurchaseFailed(unknown, PurchaseFailureReason.ProductUnavailable));
                return;
            }

            decimal price;
            string currency;
            if (!StoreStandIn.TakePayment(out price, out currency))
            {
                Debug.Log("[UnityIAP] InitiatePurchase " + productId + " -> PaymentDeclined next frame");
                Engine.Post(() => _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
                return;
            }

            Debug.Log("[UnityIAP] InitiatePurchase " + productId + " -> paid " + price + " " + currency + " next frame");
            Engine.Post(() =>
            {
                // This is the only place a product gets a price. Real Unity IAP fills metadata
                // from the store when initialization succeeds, before any purchase.
                product.metadata = new ProductMetadata(price, currency);
                // A Pending result is only logged here, and nothing is kept for later. Real Unity
                // IAP holds a pending purchase and delivers it again until it is confirmed.
                PurchaseProcessingResult result = _listener.ProcessPurchase(new PurchaseEventArgs(product));
                Debug.Log("[UnityIAP] ProcessPurchase " + productId + " -> " + result);
            });
        }
    }
}
