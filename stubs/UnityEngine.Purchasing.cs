// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that is not rebuilt: it
// initializes at once and answers every purchase unpaid (OnPurchaseFailed). Only a test's own call
// to PayNextPurchase makes the next purchase go through.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable = 0 }
	public enum InitializationFailureReason { PurchasingUnavailable = 0 }
	public enum PurchaseFailureReason { PaymentDeclined = 3 }
	public enum PurchaseProcessingResult { Complete = 0, Pending = 1 }

	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public string transactionID { get; internal set; }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		string GetTransactionReceiptForProduct(Product product);
		void RegisterPurchaseDeferredListener(Action<Product> callback);
	}

	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

	public interface IStoreController { void InitiatePurchase(string productId); }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public abstract class AbstractPurchasingModule : IPurchasingModule { }

	public class StandardPurchasingModule : AbstractPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> products = new List<string>();
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(id); return this; }
	}

	public abstract class UnityPurchasing
	{
		static bool payNext;

		// For tests only: the next purchase is paid.
		public static void PayNextPurchase() { payNext = true; }

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// OnInitialized is called at once, inside Initialize, whereas Unity IAP answers later.
			// No InitializeFailed is ever sent here.
			listener.OnInitialized(new Store { listener = listener, builder = builder }, new Store());
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;
			internal ConfigurationBuilder builder;
			int transactions;

			public void InitiatePurchase(string productId)
			{
				Product p = new Product { definition = new ProductDefinition { id = productId }, transactionID = "t" + ++transactions };
				// A purchase is paid only if PayNextPurchase was called and the product was added
				// to the builder. Each purchase clears the flag.
				bool paid = payNext && builder.products.Contains(productId);
				payNext = false;
				if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
				else listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
			public string GetTransactionReceiptForProduct(Product product) { return ""; }
			/// <summary>
			/// The callback is ignored, so no deferred purchase is ever reported here, unlike Unity
			/// IAP on Apple.
			/// </summary>
			public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
		}
	}
}
