// Stand-in for SayKit's remote-config status (SayKit.ConfigAPI): GetLastConfigTimestamp answers when remote config last
// arrived, in Unix seconds (0 before any). The stand-in's config arrives once, on the player loop after RuntimeAPI.Init,
// and is stamped with the device clock.
using System;
using UnityEngine;

namespace SayKit
{
	public static class ConfigAPI
	{
		private static int lastConfigTimestamp;

		static ConfigAPI()
		{
			EngineLoop.Resetting += () => lastConfigTimestamp = 0;
		}

		internal static void Deliver()
		{
			RemoteConfigDefaults.Load();
			lastConfigTimestamp = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			Debug.Log("SayKit (stand-in): remote config arrived (defaults file), timestamp " + lastConfigTimestamp);
		}

		public static int GetLastConfigTimestamp()
		{
			Debug.Log("SayKit ConfigAPI (stand-in): GetLastConfigTimestamp = " + lastConfigTimestamp);
			return lastConfigTimestamp;
		}
	}
}
