// Stand-in for the in-app-purchase revenue monitor (IAP_MONITOR): a singleton told, through reportLastPurchaseManually,
// that the game reports its last purchase itself. Nothing is sent anywhere; the flag is kept and each change is logged.
using UnityEngine;

public class IAP_MONITOR
{
	private static IAP_MONITOR ins;
	private bool reportManually;

	static IAP_MONITOR()
	{
		// A reset engine is a fresh app: the flag starts cleared again.
		EngineLoop.Resetting += () => ins = null;
	}

	public static IAP_MONITOR Ins
	{
		get
		{
			if (ins == null)
			{
				ins = new IAP_MONITOR();
			}
			return ins;
		}
	}

	public bool reportLastPurchaseManually
	{
		get { return reportManually; }
		set
		{
			reportManually = value;
			Debug.Log("IAP_MONITOR (stand-in): reportLastPurchaseManually = " + value);
		}
	}
}
