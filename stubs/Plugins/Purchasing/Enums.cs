// Stand-in for Unity IAP's enums (UnityEngine.Purchasing): product kinds, purchase results and failure reasons.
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
		ProductUnavailable
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable
	}
}
