// Stand-in for AppLovin MAX's SDK facade (MaxSdk) and its rewarded-ad inventory. The game asks whether a rewarded ad is
// ready (IsRewardedAdReady, polled by its ad spinner with the placement id). The stand-in network keeps one rewarded ad
// for the app: the first question (or SayKit's start, or the show of the previous ad) asks the network for one, and it is
// ready one second later on the player loop's clock. SayKit's ad calls (stubs/Plugins/SayKit) show it from here.
// Each call is logged.
using System.Collections.Generic;
using UnityEngine;

public static class MaxSdk
{
	public static bool IsRewardedAdReady(string adUnitIdentifier)
	{
		bool ready = MaxRewardedInventory.IsReady();
		Debug.Log("MaxSdk (stand-in): IsRewardedAdReady(" + adUnitIdentifier + ") = " + ready);
		return ready;
	}
}

/// <summary>The stand-in network's one rewarded ad: asked for, ready a second later, used up when shown.</summary>
internal static class MaxRewardedInventory
{
	internal const float LoadSeconds = 1f;

	private static bool asked;
	private static float askedAt;

	static MaxRewardedInventory()
	{
		EngineLoop.Resetting += () => asked = false;
	}

	/// <summary>Asks the network for a rewarded ad unless one is already asked for or loaded.</summary>
	internal static void Ask()
	{
		if (asked)
		{
			return;
		}
		asked = true;
		askedAt = ServiceLoop.Now;
		Debug.Log("MaxSdk (stand-in): loading a rewarded ad (ready in " + LoadSeconds + " s)");
	}

	internal static bool IsReady()
	{
		Ask();
		return ServiceLoop.Now - askedAt >= LoadSeconds;
	}

	/// <summary>Takes the loaded ad for showing (false when none is ready) and asks for the next one.</summary>
	internal static bool TryTake()
	{
		if (!IsReady())
		{
			return false;
		}
		asked = false;
		Ask();
		return true;
	}
}
