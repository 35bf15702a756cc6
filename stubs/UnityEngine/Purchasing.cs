// Stands in for Unity IAP (billing): a store with the builder's products that answers unpaid unless a test sets UnityPurchasing.standInPays.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule { }

	public abstract class AbstractPurchasingModule : IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule : AbstractPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal List<Product> products = new List<Product>();

		/// <summary>
		/// The modules are ignored.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			// The product type is ignored, and each product keeps only its id, which also serves
			// as its store-specific id.
			products.Add(new Product(id));
			return this;
		}
	}

	public enum ProductType { Consumable, NonConsumable }
	public enum InitializationFailureReason { }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public class ProductDefinition
	{
		public string id { get; }
		public string storeSpecificId { get; }
		internal ProductDefinition(string id) { this.id = id; storeSpecificId = id; }
	}

	public class ProductMetadata
	{
		// The stand-in store has no price list.
		public string localizedPriceString { get; } = "";
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; } = new ProductMetadata();
		/// <summary>
		/// Always true here, whereas Unity reports what the store says.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		internal Product(string id) { definition = new ProductDefinition(id); }
	}

	public class ProductCollection
	{
		List<Product> all;
		internal ProductCollection(List<Product> products) { all = products; }
		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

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
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public abstract class UnityPurchasing
	{
		// The pay switch: only a test's own code sets it; while false every purchase answers OnPurchaseFailed.
		public static bool standInPays;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { listener = listener, products = new ProductCollection(builder.products) };
			// OnInitialized is called at once, inside Initialize, and OnInitializeFailed never is,
			// while Unity answers later, once the store replies.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase(Product product)
			{
				if (standInPays) {
					Console.WriteLine("UnityPurchasing: " + product.definition.id + " paid");
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				} else {
					Console.WriteLine("UnityPurchasing: " + product.definition.id + " not paid");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}

			public T GetExtension<T>() { return this is T t ? t : default(T); }

			// Nothing was bought on this store, so there is nothing to restore.
			public void RestoreTransactions(Action<bool> callback) { callback(true); }
		}
	}
}
