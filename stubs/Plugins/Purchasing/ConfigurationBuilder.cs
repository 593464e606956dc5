// Stand-in for Unity IAP's configuration (UnityEngine.Purchasing): StandardPurchasingModule, and ConfigurationBuilder,
// which collects the products to sell (AddProduct) and hands out the store configuration (Configure<T>, e.g. the Google
// Play public key). The stand-in module's one configuration object logs what it is told.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule : IPurchasingModule
	{
		private static StandardPurchasingModule instance;

		internal readonly StandInStoreConfiguration configuration = new StandInStoreConfiguration();

		public static StandardPurchasingModule Instance()
		{
			if (instance == null)
			{
				instance = new StandardPurchasingModule();
			}
			return instance;
		}
	}

	internal class StandInStoreConfiguration : IGooglePlayConfiguration
	{
		public void SetPublicKey(string key)
		{
			Debug.Log("Unity IAP (stand-in): Google Play public key set (" + (string.IsNullOrEmpty(key) ? "empty" : key.Length + " characters") + ")");
		}
	}

	public class ConfigurationBuilder
	{
		private readonly IPurchasingModule module;
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		private ConfigurationBuilder(IPurchasingModule module)
		{
			this.module = module;
		}

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder(first);
		}

		public T Configure<T>() where T : IStoreConfiguration
		{
			StandardPurchasingModule standard = this.module as StandardPurchasingModule;
			if (standard != null && standard.configuration is T)
			{
				return (T)(object)standard.configuration;
			}
			throw new ArgumentException("Unity IAP (stand-in): no store configuration of type " + typeof(T).Name);
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			this.products.RemoveAll(p => p.id == id);
			this.products.Add(new ProductDefinition(id, id, type));
			return this;
		}
	}
}
