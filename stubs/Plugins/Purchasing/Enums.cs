// Stand-in for Unity IAP's enums (UnityEngine.Purchasing): product kinds, purchase results and failure reasons.
namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		NonConsumable = 1,
		Subscription = 2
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
		NoProductsAvailable = 1
	}
}
