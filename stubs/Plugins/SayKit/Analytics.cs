// Stand-in for SayKit's analytics (SayKit.Analytics): the standard event names and SendEventWithParams. Nothing is sent
// anywhere; each event is logged with its parameters.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace SayKit
{
	public static class Analytics
	{
		public const string kSayKitAnalyticsKeyOnLevelStarted = "level_started";
		public const string kSayKitAnalyticsKeyOnLevelCompleted = "level_completed";
		public const string kSayKitAnalyticsKeyOnLevelFailed = "level_failed";
		public const string kSayKitAnalyticsKeyOnGameRatingButtonClicked = "game_rating_button_clicked";

		public static void SendEventWithParams(string eventName, Dictionary<string, string> parameters)
		{
			SendEventWithParams(eventName, parameters, true);
		}

		/// <param name="immediately">false lets SayKit batch the event with later ones</param>
		public static void SendEventWithParams(string eventName, Dictionary<string, string> parameters, bool immediately)
		{
			StringBuilder text = new StringBuilder();
			if (parameters != null)
			{
				foreach (KeyValuePair<string, string> p in parameters)
				{
					text.Append(text.Length == 0 ? "" : ", ").Append(p.Key).Append('=').Append(p.Value);
				}
			}
			Debug.Log("SayKit Analytics (stand-in): " + eventName + " {" + text + "}" + (immediately ? "" : " (batched)"));
		}
	}
}
