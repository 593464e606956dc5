// Stand-in for Unity IAP's receipt-security namespace (UnityEngine.Purchasing.Security). The game imports the namespace
// and validates receipts itself (its ValidateGoogleReceipt / ValidateAppleReceipt), so the stand-in holds only the
// exception type that receipt validation reports a bad receipt with.
namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : System.Exception
	{
	}
}
