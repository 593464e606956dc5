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
		Complete
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		SignatureInvalid
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable
	}
}
