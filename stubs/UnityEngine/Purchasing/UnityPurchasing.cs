// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that initializes with the products the code adds and answers
// every purchase unpaid (OnPurchaseFailed), unless a test has set UnityPurchasing.TestPaid (then ProcessPurchase runs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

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
		void InitiatePurchase(string productId);
	}

	public interface IStoreExtension { }
	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}
	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IStoreConfiguration { }
	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}

	public interface IPurchasingModule { }
	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();
		StandardPurchasingModule() { }
		public static StandardPurchasingModule Instance() { return s_Instance; }
	}

	/// <summary>A product's id in each store: { "store_id", "GooglePlay" }.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> m_Ids = new Dictionary<string, string>();
		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores) m_Ids[store] = id;
		}
		internal string For(string store)
		{
			string id;
			return m_Ids.TryGetValue(store, out id) ? id : null;
		}
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return m_Ids.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }
	}

	public class ProductMetadata
	{
		public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
		{
			localizedPriceString = priceString;
			localizedTitle = title;
			localizedDescription = description;
			isoCurrencyCode = currencyCode;
			this.localizedPrice = localizedPrice;
		}
		public string localizedPriceString { get; private set; }
		public string localizedTitle { get; private set; }
		public string localizedDescription { get; private set; }
		public string isoCurrencyCode { get; private set; }
		public decimal localizedPrice { get; private set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
			availableToPurchase = true;
		}
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; internal set; }
		public string transactionID { get; internal set; }
		public string receipt { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
	}

	public class ProductCollection
	{
		readonly Product[] m_Products;
		internal ProductCollection(Product[] products) { m_Products = products; }
		/// <summary>The products in the order the code added them.</summary>
		public Product[] all { get { return m_Products; } }
		public Product WithID(string id) { return Array.Find(m_Products, p => p.definition.id == id); }
		public Product WithStoreSpecificID(string id) { return Array.Find(m_Products, p => p.definition.storeSpecificId == id); }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; private set; }
	}

	public class ConfigurationBuilder
	{
		/// <summary>The store this player is on (the Android build: Google Play).</summary>
		internal const string Store = "GooglePlay";
		internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();
		internal readonly GooglePlayConfiguration m_Config = new GooglePlayConfiguration();

		ConfigurationBuilder() { }
		/// <summary>
		/// The modules are ignored and every builder targets Google Play, whereas Unity picks the
		/// store from the modules and the platform.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public T Configure<T>() where T : IStoreConfiguration
		{
			return m_Config is T ? (T)(object)m_Config : default(T);
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type) { return AddProduct(id, type, null); }
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId = storeIDs != null ? storeIDs.For(Store) : null;
			m_Products.RemoveAll(p => p.id == id);
			m_Products.Add(new ProductDefinition(id, storeId ?? id, type));
			return this;
		}

		internal class GooglePlayConfiguration : IGooglePlayConfiguration
		{
			public string publicKey;
			public void SetPublicKey(string key) { publicKey = key; }
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Set by a test's own call to have purchases paid (ProcessPurchase); otherwise every purchase fails as unpaid.</summary>
		public static bool TestPaid;
		/// <summary>Why an unpaid purchase fails.</summary>
		public static PurchaseFailureReason TestFailureReason = PurchaseFailureReason.UserCancelled;
		/// <summary>The price every product shows (the store has no real prices; Unity's own fake store shows this one).</summary>
		public static string TestPriceString = "$0.01";

		/// <summary>Initializes the store with the builder's products; the listener hears OnInitialized at once.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// The listener is called before Initialize returns, while Unity's initialization
			// answers later, asynchronously.
			if (builder.m_Products.Count == 0)
			{
				Debug.Log("UnityPurchasing: no products");
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			var products = new List<Product>();
			foreach (ProductDefinition d in builder.m_Products)
				products.Add(new Product(d, new ProductMetadata(TestPriceString, d.id, d.id, "USD", 0.01m)));
			var store = new Store(listener, new ProductCollection(products.ToArray()));
			Debug.Log("UnityPurchasing: initialized with " + products.Count + " products");
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener m_Listener;
			readonly ProductCollection m_Products;
			int m_Transactions;

			public Store(IStoreListener listener, ProductCollection products)
			{
				m_Listener = listener;
				m_Products = products;
			}

			public ProductCollection products { get { return m_Products; } }
			public void InitiatePurchase(string productId) { InitiatePurchase(m_Products.WithID(productId)); }
			public void InitiatePurchase(Product product)
			{
				if (product == null)
				{
					Debug.Log("UnityPurchasing: unknown product");
					return;
				}
				if (!TestPaid)
				{
					Debug.Log("UnityPurchasing: purchase of " + product.definition.id + " not paid (" + TestFailureReason + ")");
					m_Listener.OnPurchaseFailed(product, TestFailureReason);
					return;
				}
				product.transactionID = "TEST." + (++m_Transactions);
				// Unity's unified receipt also carries a Payload field, which this one lacks.
				product.receipt = "{\"Store\":\"" + ConfigurationBuilder.Store + "\",\"TransactionID\":\"" + product.transactionID + "\"}";
				Debug.Log("UnityPurchasing: purchase of " + product.definition.id + " paid (" + product.transactionID + ")");
				// ProcessPurchase's return value is ignored, so Pending has no effect here. Unity
				// keeps such a purchase pending until it is confirmed.
				m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
			}

			public T GetExtension<T>() where T : IStoreExtension { return this is T ? (T)(object)this : default(T); }
			/// <summary>
			/// Reports success at once without restoring anything. Unity's Apple extension instead
			/// asks the App Store and sends restored purchases through ProcessPurchase.
			/// </summary>
			public void RestoreTransactions(Action<bool> callback) { callback(true); }
		}
	}
}
