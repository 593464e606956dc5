// Stand-in for SayKit's start-up (SayKit.RuntimeAPI.Init): the game starts the SDK with its app key and a callback for
// when remote config has arrived. The stand-in has no server: its remote config is the game's file of defaults
// (remote_config.json, see ConfigParams), delivered on the player loop after Init, and it asks the ad network (the MAX
// stand-in) for the first rewarded ad. Each call is logged.
using System;
using UnityEngine;

namespace SayKit
{
	public static class RuntimeAPI
	{
		/// <param name="appKey">the app's SayKit key (SayKitConfig.appKey)</param>
		/// <param name="remoteConfigUpdated">called once remote config has arrived (SayKitConfig.remoteConfigUpdated); may be null</param>
		public static void Init(string appKey, Action remoteConfigUpdated)
		{
			Debug.Log("SayKit (stand-in): Init appKey=" + appKey);
			MaxRewardedInventory.Ask();
			ServiceLoop.Soon(() =>
			{
				ConfigAPI.Deliver();
				if (remoteConfigUpdated != null)
				{
					remoteConfigUpdated();
				}
			});
		}
	}
}
