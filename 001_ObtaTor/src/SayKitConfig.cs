/*
 * A plain settings object holding an app key, ad unit ids, a remote config callback, and language
 * and segment overrides.
 */
using System;

public class SayKitConfig
{
	public string appKey;
	public string bannerAdUnitId;
	public string interstitialAdUnitId;
	public string rewardedAdUnitId;
	public bool attributionConfigUpdate;
	/// <summary>
	/// Null until a handler is assigned.
	/// </summary>
	public Action remoteConfigUpdated;
	
	public SayKitLanguage overrideSystemLanguage = SayKitLanguage.NONE;

	public int overrideAnalyticSegment = -1;

	public bool disableAutoBanner;
	public bool customNotificationRequest;
}
