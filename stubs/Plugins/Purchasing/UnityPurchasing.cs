// Stand-in for Unity IAP's entry point (UnityEngine.Purchasing.UnityPurchasing) and the store behind it. Initialize answers
// on the player loop with a store controller holding the products registered on the builder, each with a plain price
// text. There is no real store and no money: every InitiatePurchase is answered, on the player loop, with the listener's
// OnPurchaseFailed — unless a test's own code has set UnityPurchasing.StandInPays, in which case the store reports the
// purchase through ProcessPurchase with a stand-in receipt (the game's own receipt check still decides what is granted).
// RestoreTransactions (Apple's restore) re-delivers the paid products through ProcessPurchase. Every request is logged.
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		/// <summary>The price text every stand-in product carries.</summary>
		public const string StandInPrice = "$1.99";

		/// <summary>
		/// Test-only switch of the stand-in (no real Unity IAP member): false (the default) answers every purchase as failed;
		/// true makes the stand-in store report purchases as paid. Nothing but a test sets it; an engine reset
		/// (EngineLoop.Reset) clears it, so set it after the reset.
		/// </summary>
		public static bool StandInPays;

		static UnityPurchasing()
		{
			EngineLoop.Resetting += () => StandInPays = false;
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			List<ProductDefinition> definitions = new List<ProductDefinition>(builder.products);
			StringBuilder ids = new StringBuilder();
			foreach (ProductDefinition d in definitions)
			{
				ids.Append(ids.Length == 0 ? "" : ", ").Append(d.id).Append(" (").Append(d.type).Append(")");
			}
			Debug.Log("Unity IAP (stand-in): Initialize with " + definitions.Count + " product(s): " + ids);

			ServiceLoop.Soon(() =>
			{
				if (definitions.Count == 0)
				{
					Debug.Log("Unity IAP (stand-in): initialize failed, no products registered");
					listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
					return;
				}
				StandInStoreController controller = new StandInStoreController(listener);
				foreach (ProductDefinition d in definitions)
				{
					controller.products.Add(new Product(d, new ProductMetadata(StandInPrice)));
				}
				Debug.Log("Unity IAP (stand-in): initialized");
				listener.OnInitialized(controller, new StandInExtensionProvider(controller));
			});
		}
	}

	internal class StandInStoreController : IStoreController
	{
		private static int transactions;

		internal readonly IStoreListener listener;
		internal readonly ProductCollection collection = new ProductCollection();

		internal StandInStoreController(IStoreListener listener)
		{
			this.listener = listener;
		}

		public ProductCollection products
		{
			get { return this.collection; }
		}

		public void InitiatePurchase(string productId)
		{
			bool pays = UnityPurchasing.StandInPays;
			Debug.Log("Unity IAP (stand-in): InitiatePurchase " + productId + (pays ? " (test switch: the store pays)" : " (no store: it will fail)"));
			Product product = this.collection.WithID(productId);

			ServiceLoop.Soon(() =>
			{
				if (!pays)
				{
					Debug.Log("Unity IAP (stand-in): purchase failed, " + productId + ": PurchasingUnavailable");
					this.listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
					return;
				}
				transactions++;
				product.receipt = JsonConvert.SerializeObject(new Dictionary<string, string>
				{
					{ "Store", "StandIn" },
					{ "TransactionID", "standin-" + transactions },
					{ "Payload", "{}" }
				});
				Debug.Log("Unity IAP (stand-in): purchase paid, " + productId + ", receipt " + product.receipt);
				PurchaseProcessingResult result = this.listener.ProcessPurchase(new PurchaseEventArgs(product));
				Debug.Log("Unity IAP (stand-in): ProcessPurchase answered " + result);
			});
		}
	}

	internal class StandInExtensionProvider : IExtensionProvider, IAppleExtensions
	{
		private readonly StandInStoreController store;

		internal StandInExtensionProvider(StandInStoreController store)
		{
			this.store = store;
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			if (this is T)
			{
				return (T)(object)this;
			}
			throw new System.ArgumentException("Unity IAP (stand-in): no store extension of type " + typeof(T).Name);
		}

		/// <summary>Introductory prices by store-specific id: the stand-in store offers none.</summary>
		public Dictionary<string, string> GetIntroductoryPriceDictionary()
		{
			Debug.Log("Unity IAP (stand-in): GetIntroductoryPriceDictionary (none)");
			return new Dictionary<string, string>();
		}

		/// <summary>Re-delivers, on the player loop, every product the store has taken payment for, then reports success.</summary>
		public void RestoreTransactions(System.Action<bool> callback)
		{
			Debug.Log("Unity IAP (stand-in): RestoreTransactions");
			ServiceLoop.Soon(() =>
			{
				foreach (Product p in this.store.collection.All)
				{
					if (p.receipt != null)
					{
						Debug.Log("Unity IAP (stand-in): restoring " + p.definition.id);
						this.store.listener.ProcessPurchase(new PurchaseEventArgs(p));
					}
				}
				callback(true);
			});
		}
	}
}
