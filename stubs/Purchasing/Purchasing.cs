// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service these machines lack. The
// store it gives knows the products it is configured with but has no price list, and it answers
// unpaid: every purchase fails, unless a test's own call sets ApprovesPurchases.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; } = string.Empty;
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }

		public ProductMetadata metadata { get; internal set; }
	}

	public class ProductCollection
	{
		public Product[] all { get; internal set; }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance()
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new Product { definition = new ProductDefinition { id = id }, metadata = new ProductMetadata() });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>
		/// Set by a test alone: the store then approves every purchase.
		/// </summary>
		public static bool ApprovesPurchases { get; set; }

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			listener.OnInitialized(new Store(listener, builder.products.ToArray()));
		}

		private sealed class Store : IStoreController
		{
			private readonly IStoreListener listener;

			public ProductCollection products { get; }

			public Store(IStoreListener listener, Product[] all)
			{
				this.listener = listener;
				products = new ProductCollection { all = all };
			}

			public void InitiatePurchase(string productId)
			{
				Product product = System.Array.Find(products.all, p => p.definition.id == productId);
				if (ApprovesPurchases)
				{
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				}
				else
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}
		}
	}
}
