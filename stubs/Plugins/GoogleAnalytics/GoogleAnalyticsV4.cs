// Stand-in for the Google Analytics v4 plug-in (GoogleAnalyticsV4): getInstance() gives the tracker, LogEvent records an
// event by category and action. Nothing is sent anywhere; each event is logged.
using UnityEngine;

public class GoogleAnalyticsV4
{
	private static GoogleAnalyticsV4 instance;

	public static GoogleAnalyticsV4 getInstance()
	{
		if (instance == null)
		{
			instance = new GoogleAnalyticsV4();
		}
		return instance;
	}

	public void LogEvent(string eventCategory, string eventAction)
	{
		Debug.Log("GoogleAnalytics (stand-in): event category=" + eventCategory + " action=" + eventAction);
	}
}
