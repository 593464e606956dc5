// Stand-in for SayKit's ad calls (SayKit.AdsAPI), which SayKit runs over the AppLovin MAX network (the MaxSdk stand-in's
// rewarded inventory). ShowRewarded shows the loaded rewarded ad, and a shown ad counts as watched to the end: the
// callback gets true on the player loop; with no ad loaded yet (one is ready a second after it was asked for) it gets
// false. ShowInterstitial opens an interstitial and closes it on the player loop, then calls back. Each call is logged.
using System;
using UnityEngine;

namespace SayKit
{
	public static class AdsAPI
	{
		/// <param name="place">the ad placement, for SayKit's reports</param>
		/// <param name="onFinished">true: the ad was watched to the end (reward it); false: no ad was shown</param>
		public static void ShowRewarded(string place, Action<bool> onFinished)
		{
			bool shown = MaxRewardedInventory.TryTake();
			Debug.Log("SayKit Ads (stand-in): ShowRewarded(" + place + ")" + (shown ? ": showing" : ": no rewarded ad ready"));
			ServiceLoop.Soon(() =>
			{
				if (shown)
				{
					Debug.Log("SayKit Ads (stand-in): rewarded ad " + place + " watched");
				}
				if (onFinished != null)
				{
					onFinished(shown);
				}
			});
		}

		/// <param name="place">the ad placement, for SayKit's reports</param>
		/// <param name="onClosed">called when the interstitial has closed; may be null</param>
		public static void ShowInterstitial(string place, Action onClosed)
		{
			Debug.Log("SayKit Ads (stand-in): ShowInterstitial(" + place + "): opened");
			ServiceLoop.Soon(() =>
			{
				Debug.Log("SayKit Ads (stand-in): interstitial " + place + " closed");
				if (onClosed != null)
				{
					onClosed();
				}
			});
		}
	}
}
