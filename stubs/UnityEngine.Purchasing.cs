// Stand-in for Unity IAP (namespace UnityEngine.Purchasing): not Unity's code, and no store.
// Initialize answers at once with the products added; every purchase answers unpaid
// (OnPurchaseFailed) unless a test's own call to ApproveNextPurchase lets the next one through;
// a test may turn purchasing off, and then Initialize fails.
// The store remembers the non-consumables it let through as paid, and restoring on Apple hands
// each one back through ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	public class IDs : IEnumerable
	{
		Dictionary<string, string> ids = new Dictionary<string, string>();
		public void Add(string id, string store) { ids[store] = id; }
		internal string For(string store) { return ids.TryGetValue(store, out string id) ? id : null; }
		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public bool availableToPurchase { get { return true; } }
	}

	public class ProductCollection
	{
		internal List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public interface IPurchasingModule { }
	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal ProductCollection products = new ProductCollection();
		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string store = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer ? AppleAppStore.Name : GooglePlay.Name;
			products.all.Add(new Product { definition = new ProductDefinition { id = id, type = type, storeSpecificId = storeIDs.For(store) ?? id } });
			return this;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public static class UnityPurchasing
	{
		static bool approveNext;
		/// <summary>The purchases asked for, by product id (stand-in only).</summary>
		public static List<string> requested = new List<string>();
		static List<string> owned = new List<string>();

		/// <summary>Stand-in only, for a test's own call: the next purchase goes through as paid.</summary>
		public static void ApproveNextPurchase() { approveNext = true; }
		/// <summary>Stand-in only, for a test's own call: purchasing is off on this device, so Initialize fails.</summary>
		public static bool unavailable;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (unavailable) { listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable); return; }
			Store store = new Store { listener = listener, products = builder.products };
			listener.OnInitialized(store, store);
		}

		internal static void Reset() { approveNext = unavailable = false; requested.Clear(); owned.Clear(); }

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;
			public ProductCollection products { get; internal set; }
			public void InitiatePurchase(Product product)
			{
				requested.Add(product.definition.id);
				bool paid = approveNext;
				approveNext = false;
				if (paid && product.definition.type == ProductType.NonConsumable && !owned.Contains(product.definition.id)) owned.Add(product.definition.id);
				if (paid) listener.ProcessPurchase(new PurchaseEventArgs(product));
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
			public void RestoreTransactions(Action<bool> callback)
			{
				foreach (string id in owned.ToList()) listener.ProcessPurchase(new PurchaseEventArgs(products.WithID(id)));
				callback(true);
			}
		}
	}
}
