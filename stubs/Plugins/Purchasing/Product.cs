// Stand-in for Unity IAP's product types (UnityEngine.Purchasing): Product with its definition, store metadata (the price
// text) and receipt; the collection the store controller holds; and the arguments of a processed purchase.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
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
		public ProductMetadata(string localizedPriceString)
		{
			this.localizedPriceString = localizedPriceString;
		}

		public string localizedPriceString { get; private set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
		}

		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		/// <summary>The store's receipt of the purchase (JSON); null until the product is paid.</summary>
		public string receipt { get; internal set; }
	}

	public class ProductCollection
	{
		private readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

		internal IEnumerable<Product> All
		{
			get { return this.byId.Values; }
		}

		internal void Add(Product product)
		{
			this.byId[product.definition.id] = product;
		}

		/// <summary>The product with that id, null when the store has none.</summary>
		public Product WithID(string id)
		{
			Product product;
			return id != null && this.byId.TryGetValue(id, out product) ? product : null;
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}
}
