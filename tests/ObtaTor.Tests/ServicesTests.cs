/*
 * Drives the game through GameHost to check its store, ads, analytics, remote config, server time,
 * developer keys and haptics from the outside. Each test calls Start, which clears Purchaser's
 * static store fields before booting so no store state carries over from an earlier test. The
 * tests then advance simulated time with GameHost.Run and click scene paths. They check the scene,
 * static game fields, PlayerPrefs, or the console text captured by Log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
	/// <summary>
	/// Both paths end in a slash so child names can be appended directly, as in Menu +
	/// "Shop/Button".
	/// </summary>
	const string Menu = "Runner/Canvas/MainMenu/", Offer = "Runner/Canvas/DiscountPurchase/";

	// A fresh app: the store's controller is static in Purchaser, so it starts out empty as in a new process.
	static void Start(string save = null)
	{
		// The fields are looked up by name through reflection, so if either is renamed in
		// Purchaser, GetField returns null and every test throws here.
		foreach (string f in new[] { "m_StoreController", "m_StoreExtensionProvider" })
			typeof(Purchaser).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameHost.Start(save);
	}

	/// <summary>
	/// Runs act with Console.Out redirected to a buffer and returns what it wrote. The finally
	/// restores the previous writer even when act throws, so a failed assertion inside does not
	/// swallow later output.
	/// </summary>
	static string Log(Action act)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { act(); } finally { Console.SetOut(old); }
		return log.ToString();
	}

	/// <summary>
	/// Counts non-overlapping matches by splitting: "a X b X" split on "X" gives three pieces, so
	/// two matches.
	/// </summary>
	static int Count(string log, string text) => log.Split(text).Length - 1;

	[Fact]
	public void ShopNoAdsStaysUnpaidEvenWhenTheStorePays()
	{
		Start();
		// Three seconds gives the store time to initialise, after which the purchases loading
		// overlay is gone.
		GameHost.Run(3f);
		Assert.Null(GameHost.Find("Runner/Canvas/PurchasesLoading"));
		string log = Log(() => GameHost.Click(Menu + "Shop/Button"));
		Assert.Contains("purchase failed, cannon_shot_no_ads", log);
		UnityPurchasing.StandInPays = true;
		log = Log(() => GameHost.Click(Menu + "Shop/Button"));
		Assert.Contains("Successfully purchased: cannon_shot_no_ads", log);
		Assert.Contains("Purchase of product fail: cannon_shot_no_ads", log);
		log = Log(() => GameHost.Click(Menu + "Settings/Restore"));
		Assert.Contains("restoring cannon_shot_no_ads", log);
		Assert.False(UIDirector.no_ads);
		Assert.Null(GameHost.Find("Runner/Canvas/PurchasesLoading"));
		Assert.True(GameHost.Find(Menu + "Shop/Button").activeSelf);
	}

	[Theory]
	[InlineData("cannon_shot_no_ads", false)]
	[InlineData("no_such_product", true)]
	public void PurchaseEndsUnpaidAndReleasesItsListener(string id, bool storeReady)
	{
		Start();
		// The first row buys before the store has had any time to initialise; the unknown id row
		// lets it initialise first.
		if (storeReady) GameHost.Run(0.1f);
		Purchaser purchaser = StaticHelper.purchaser;
		int started = 0, ended = 0;
		List<bool> answers = new List<bool>();
		purchaser.OnPurchaseProcessingStarted += () => started++;
		purchaser.OnPurchaseProcessingEnded += ok => { Assert.False(ok); ended++; };
		for (int i = 0; i < 2; i++)
		{
			purchaser.BuyProduct(id, answers.Add);
			// One engine step after each buy lets that purchase finish before the next one starts.
			if (storeReady) EngineLoop.Step();
		}
		Assert.Equal(new[] { false, false }, answers);
		// Processing events fire only when the store was ready: two starts for two buys, or none
		// at all. Every start must be matched by an end that reports ok as false.
		Assert.Equal(storeReady ? 2 : 0, started);
		Assert.Equal(started, ended);
		Assert.False(UIDirector.no_ads);
	}

	[Fact]
	public void SubscriptionIsExpiredWithoutAValidSubscriptionReceipt()
	{
		Start();
		GameHost.Run(0.1f);
		UnityPurchasing.StandInPays = true;
		StaticHelper.purchaser.BuyProduct(Purchases.NO_ADS, ok => { });
		GameHost.Run(0.1f);
		// Even after a paid buy, the lack of a valid subscription receipt gives EXPIRED, no free
		// trial and a start of 0.
		Assert.Equal(Purchaser.SubscriptionStatus.EXPIRED, StaticHelper.purchaser.GetSubscriptionStatus(Purchases.NO_ADS));
		Assert.False(StaticHelper.purchaser.IsSubscriptionInFreeTrial(Purchases.NO_ADS));
		Assert.Equal(0, StaticHelper.purchaser.GetSubscriptionStartTimestamp(Purchases.NO_ADS));
	}

	[Fact]
	public void SubscriptionStartIsReadFromTheSave()
	{
		Start();
		// Keys are a prefix plus the product id, here "sub". The start is stored as a string and
		// read back as a long.
		PlayerPrefs.SetInt("KEY_PURCHASER_SUBSCRIPTION_sub", 1);
		PlayerPrefs.SetString("KEY_PURCHASER_SUBSCRIPTION_START_sub", "1700000000");
		Assert.Equal(1700000000L, StaticHelper.purchaser.GetSubscriptionStartTimestamp("sub"));
	}

	// w = win, l = lose, r = restart, v = rewarded video watched, | = the app restarts on the same save
	[Theory]
	[InlineData("lr", 1)]
	[InlineData("wvw", 0)]
	[InlineData("w|w", 1)]
	[InlineData("wwwww", 2)]
	public void InterstitialsArePacedByWinsLosesAndRestarts(string events, int interstitials)
	{
		// A unique temporary save path lets '|' restart the app on the same save, while each row
		// stays apart from the others.
		string save = Path.Combine(Path.GetTempPath(), "obtator-" + Guid.NewGuid().ToString("N"));
		Start(save);
		string log = Log(() =>
		{
			foreach (char e in events)
			{
				if (e == 'w') ManualAdSystem.instance.OnWin();
				if (e == 'l') ManualAdSystem.instance.OnLose();
				if (e == 'r') ManualAdSystem.instance.OnRestart();
				if (e == 'v') ManualAdSystem.instance.OnRewarded();
				if (e == '|') Start(save);
			}
			GameHost.Run(0.1f);
		});
		// Five wins give two interstitials, and a lose then a restart gives one. A rewarded video
		// between two wins gives none, and a win, a restart on the same save, then another win
		// gives one.
		Assert.Equal(interstitials, Count(log, "ShowInterstitial("));
	}

	[Fact]
	public void RewardedVideoFailsUntilAnAdHasLoaded()
	{
		Start();
		List<string> answers = new List<string>();
		// This request comes before any rewarded ad has loaded, so it answers "fail". After
		// another second an ad is ready, and showing it uses it up.
		SaykitAds.ShowDoubleGemVideo(() => answers.Add("ok"), () => answers.Add("fail"));
		GameHost.Run(0.1f);
		Assert.False(MaxSdk.IsRewardedAdReady("x"));
		GameHost.Run(1f);
		Assert.True(MaxSdk.IsRewardedAdReady("x"));
		SaykitAds.ShowDoubleGemVideo(() => answers.Add("ok"), () => answers.Add("fail"));
		Assert.False(MaxSdk.IsRewardedAdReady("x"));
		GameHost.Run(0.1f);
		Assert.Equal(new[] { "fail", "ok" }, answers);
	}

	[Fact]
	public void DiscountOfferComesEverySecondLevelAndStaysOpenWhenTheBuyFails()
	{
		Start();
		GameHost.Run(3f);
		GameHost.Click(Menu + "Buttons/Start");
		// The first completed level brings no offer; the second one does.
		LevelController.Instance.LevelCompleted();
		GameHost.Run(2f);
		Assert.Null(GameHost.Find(Offer));
		LevelController.Instance.StartLevel();
		LevelController.Instance.LevelCompleted();
		GameHost.Run(2f);
		// Both labels show the store price, and the full-price label adds a 2x suffix.
		Assert.Equal("$1.99", GameHost.Find(Offer + "Center/PriceDiscounted").GetComponent<Text>().text);
		Assert.Equal("$1.99 2x", GameHost.Find(Offer + "Center/PriceFull").GetComponent<Text>().text);
		Assert.Equal(1f, GameHost.Find(Offer + "Center").GetComponent<CanvasGroup>().alpha);
		// While the offer is open, the banner is blocked from showing.
		Assert.True(BannerLoader.Ins.bannerShowBlocked);
		// A failed buy leaves the offer open; only Close removes it.
		Assert.Contains("purchase failed, cannon_shot_no_ads_discount", Log(() => GameHost.Click(Offer + "Buy")));
		Assert.NotNull(GameHost.Find(Offer));
		GameHost.Click(Offer + "Close");
		Assert.Null(GameHost.Find(Offer));
	}

	[Fact]
	public void LevelsAreTrackedWithTheirNumber()
	{
		string log = Log(() =>
		{
			// Start runs inside Log so that all output from boot onward is captured.
			Start();
			GameHost.Run(2f);
			GameHost.Click(Menu + "Buttons/Start");
			LevelController.Instance.LevelFailed();
		});
		Assert.Contains("level_started {level=1, difficulty=5}", log);
		Assert.Contains("level_failed {level=1} (batched)", log);
	}

	[Fact]
	public void ServerTimeIsFreshOnlyWhenNewerThanTheLastOneTaken()
	{
		Start();
		// An unparsable stored timestamp counts as not fresh until a short run takes a new one.
		PlayerPrefs.SetString("saykit_lastconfigtimestamp", "garbage");
		Assert.False(SayKitServerTime.IsTimeFresh());
		GameHost.Run(0.1f);
		Assert.True(SayKitServerTime.IsTimeFresh());
		// While configUpdated is set, the live time equals the last config timestamp and is not
		// fresh. Once it is cleared, the live time stays within five seconds behind the local
		// clock.
		SayKitServerTime.configUpdated = true;
		Assert.Equal(SayKit.ConfigAPI.GetLastConfigTimestamp(), SayKitServerTime.GetLiveServerTime());
		Assert.False(SayKitServerTime.IsTimeFresh());
		SayKitServerTime.configUpdated = false;
		Assert.InRange(SayKitServerTime.GetLiveServerTime() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -5, 0);
	}

	[Fact]
	public void MonsterBucketIndexIsLoadedFromTheSave()
	{
		string save = Path.Combine(Path.GetTempPath(), "obtator-" + Guid.NewGuid().ToString("N"));
		Start(save);
		// The bucket data is written as JSON and saved. The app then restarts on the same save, so
		// the controller loads it during boot.
		PlayerPrefs.SetString("REMOTE_CONFIG_CONTROLLER_DATA_KEY", "{\"currentBucketMonster\":2}");
		PlayerPrefs.Save();
		Start(save);
		// data is private, so both it and its currentBucketMonster field are read through
		// reflection. The boxed value must be an int to equal 2.
		object data = typeof(RemoteConfigController).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(StaticHelper.remoteConfigController);
		Assert.Equal(2, data.GetType().GetField("currentBucketMonster").GetValue(data));
	}

	[Fact]
	public void DeveloperKeysTakeAScreenshotAndSlowTimeForTheFrame()
	{
		// Screenshots are written to the current directory, so the test switches to a fresh
		// temporary one and restores the old directory in finally.
		string cwd = Directory.GetCurrentDirectory(), dir = Directory.CreateTempSubdirectory().FullName;
		Directory.SetCurrentDirectory(dir);
		try
		{
			Start();
			// Space is no developer key: no file appears and the time scale stays at 1.
			GameHost.Key("Space");
			Assert.Empty(Directory.GetFiles(dir));
			Assert.Equal(1f, Time.timeScale);
			GameHost.Key("F12");
			// 0x89 is the first byte of the PNG signature, so the file must hold real PNG data.
			Assert.Equal(0x89, File.ReadAllBytes(Assert.Single(Directory.GetFiles(dir, "Screenshot_*.png")))[0]);
			GameHost.Key("LeftShift");
			// LeftShift drops the time scale to a quarter, and a short run puts it back to 1.
			Assert.Equal(0.25f, Time.timeScale);
			GameHost.Run(0.1f);
			Assert.Equal(1f, Time.timeScale);
		}
		finally { Directory.SetCurrentDirectory(cwd); }
	}

	[Fact]
	public void HapticsFollowTheSettingAndTheMinimumInterval()
	{
		Start();
		GameHost.Run(1f);
		string log = Log(() =>
		{
			HapticFeedback.Emit(1);
			HapticFeedback.Emit(1, HapticFeedback.Place.Button);
			GameHost.Run(0.2f);
			HapticFeedback.Emit(1);
			PersistentData.ToggleHapticState();
			GameHost.Run(0.2f);
			HapticFeedback.Emit(1);
		});
		// Only two of the four emits vibrate; the limits are the minimum interval and the haptic
		// setting, which is toggled before the last emit.
		Assert.Equal(2, Count(log, "Vibrate"));
	}
}
