// Stand-in for the game's AppLovin MAX wrapper (MaxSdkManager): the OnRewardedAdWatched event with the coin amount a
// MAX-rewarded video pays, the IsRewardRV flag that is true while such a reward is being paid, and the consent
// (GDPR/privacy) flow. In this game rewarded videos run through SayKit, whose rewards the game pays itself, so nothing
// here pays through OnRewardedAdWatched; the consent flow has no screen here and is logged.
using System;
using UnityEngine;

public static class MaxSdkManager
{
	public static event Action<int> OnRewardedAdWatched;

	/// <summary>True while OnRewardedAdWatched is paying out a MAX-rewarded video.</summary>
	public static bool IsRewardRV { get; private set; }

	static MaxSdkManager()
	{
		EngineLoop.Resetting += () =>
		{
			OnRewardedAdWatched = null;
			IsRewardRV = false;
		};
	}

	public static void ShowConsentExperience()
	{
		Debug.Log("MaxSdkManager (stand-in): consent flow requested (no consent screen here)");
	}
}
