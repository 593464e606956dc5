// Stand-in for Unity IAP's subscription helpers (UnityEngine.Purchasing): SubscriptionManager reads a product's receipt
// into a SubscriptionInfo whose checks answer Result.True / False / Unsupported. The stand-in store sells no
// subscription periods, so a product counts as subscribed only when it is a Subscription product that has a receipt,
// and never as a free trial.
namespace UnityEngine.Purchasing
{
	public enum Result
	{
		True,
		False,
		Unsupported
	}

	public class SubscriptionInfo
	{
		private readonly bool subscribed;

		internal SubscriptionInfo(bool subscribed)
		{
			this.subscribed = subscribed;
		}

		public Result isSubscribed()
		{
			return this.subscribed ? Result.True : Result.False;
		}

		public Result isExpired()
		{
			return this.subscribed ? Result.False : Result.True;
		}

		public Result isFreeTrial()
		{
			return Result.False;
		}
	}

	public class SubscriptionManager
	{
		private readonly Product product;

		public SubscriptionManager(Product product, string intro_json)
		{
			this.product = product;
		}

		public SubscriptionInfo getSubscriptionInfo()
		{
			bool subscribed = this.product != null && this.product.receipt != null && this.product.definition.type == ProductType.Subscription;
			Debug.Log("Unity IAP (stand-in): subscription info for " + (this.product != null ? this.product.definition.id : "null") + ": subscribed=" + subscribed);
			return new SubscriptionInfo(subscribed);
		}
	}
}
