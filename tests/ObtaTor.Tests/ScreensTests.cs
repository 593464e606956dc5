/*
 * Checks the game's screens through the headless host: main menu, win and lose screens, the cannon
 * offer, headers, settings, rate popups, the quit popup and the level wipe. Menu boots the host,
 * optionally on a given save path, and waits two seconds. Play and Lose build on Menu, and Win
 * waits for the end-of-level buttons. Until polls in quarter-second steps up to a limit, and Log
 * captures console output so that host messages such as "consent" or "rating page" can be checked.
 * State is read back through static controllers, PersistentData and UI paths under the runner
 * canvas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreensTests
{
	const string C = "Runner/Canvas/";
	static UIDirector D => UIDirector.instance;
	static LevelController LC => StaticHelper.levelController;

	/// <summary>
	/// With the default max of 40, this allows up to 160 quarter-second steps before failing.
	/// </summary>
	static void Until(Func<bool> done, float max = 40f)
	{
		for (float t = 0; !done(); t += 0.25f)
		{
			Assert.True(t < max, "timed out");
			GameHost.Run(0.25f);
		}
	}

	static bool On(string path) => GameHost.Find(path) != null;

	/// <summary>
	/// Console.Out is restored in finally, so an exception from act does not leave later output
	/// redirected into the StringWriter.
	/// </summary>
	static string Log(Action act)
	{
		TextWriter old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { act(); } finally { Console.SetOut(old); }
		return log.ToString();
	}

	static void Menu(string save = null)
	{
		GameHost.Start(save);
		GameHost.Run(2f);
	}

	// From the menu, Start plays the first level.
	static void Play()
	{
		Menu();
		GameHost.Click(C + "MainMenu/Buttons/Start");
	}

	// The level plays itself and is won; waits for Next or the cannon offer.
	static void Win()
	{
		// Waits for either Next or the cannon offer's GetIt, since a win can end on either.
		Until(() => On(C + "GameWin/Next") || On(C + "GameWin/CannonOpen/GetIt"));
	}

	// The third level has too few balls: it is lost.
	static void Lose(int tries)
	{
		Menu();
		// Index and id are both set to 2, the zero-based third level.
		LC.data.levelIndex = LC.data.currentLevelId = 2;
		GameHost.Click(C + "MainMenu/Buttons/Start");
		LC.currentLevelTries = tries;
		Until(() => D.gameOver.IsInteractable());
	}

	[Fact]
	public void MenuFallsBackToStartingBallAndItsButtonsWork()
	{
		Menu();
		var uc = StaticHelper.unlockController;
		var locked = uc.balls.GetByName("ball1");
		// A locked ball is selected directly; ShowMainMenu then falls back to the starting ball.
		uc.SetSelected(locked, false);
		Assert.Equal(locked, uc.GetSelected<BallVisualData>());
		D.ShowMainMenu(false);
		Assert.Equal(uc.balls.starting, uc.GetSelected<BallVisualData>());
		// The director's first child is the bottom blocker, and clicking it closes the Info panel.
		Assert.Equal("[Bottom] Blocker", D.transform.GetChild(0).name);
		GameHost.Run(1.5f);
		Assert.Equal(265f, GameHost.Find(C + "MainMenu/Logo").GetComponent<RectTransform>().anchoredPosition.y);
		Assert.True(On(C + "MainMenu/Logo/Title") && !On(C + "MainMenu/Logo/TitleDE"));
		GameHost.Click(C + "MainMenu/Buttons/Info");
		GameHost.Run(0.5f);
		Assert.True(D.infoPanel.IsInteractable());
		GameHost.Click(C + "[Bottom] Blocker");
		GameHost.Run(0.5f);
		Assert.False(On(C + "Info"));
		// A null result means the click went through.
		Assert.Null(GameHost.Click(C + "MainMenu/Buttons/Start"));
		GameHost.Run(0.5f);
		Assert.False(On(C + "MainMenu"));
		Assert.True(On(C + "Gameplay/Restart") && On(C + "HeaderLevel") && !On(C + "Gameplay/Done"));
		int tries = LC.currentLevelTries;
		GameHost.Click(C + "Gameplay/Restart");
		// Restart counts as one more try.
		Assert.Equal(tries + 1, LC.currentLevelTries);
	}

	[Theory]
	[InlineData(2, false)]
	[InlineData(3, true)]
	public void WinScreenShowsWonLevelAndNextStartsTheNext(int keys, bool chest)
	{
		Play();
		// Two keys give no chest room button after the win; three keys do.
		StaticHelper.keyController.data.keys = keys;
		Win();
		Assert.Equal("Level 1", GameHost.Find(C + "GameWin/Level").GetComponent<Text>().text);
		Assert.Equal(StaticHelper.gameController.localizedFont, GameHost.Find(C + "GameWin/Completed").GetComponent<Text>().font);
		Assert.NotNull(GameHost.Find(C + "GameWin/Background").GetComponent<Image>().sprite);
		Assert.Equal(chest, On(C + "GameWin/ChestRoom"));
		Assert.False(D.androidRate.gameObject.activeSelf);
		if (chest)
		{
			GameHost.Click(C + "GameWin/ChestRoom");
			GameHost.Run(1f);
			Assert.True(On(C + "ChestRoom") && !On(C + "GameWin"));
			Assert.Equal(1, StaticHelper.keyController.data.numChestRoomsSeen);
			return;
		}
		GameHost.Click(C + "GameWin/Next");
		GameHost.Run(0.5f);
		// Level 1 is index 0, so Next moves the index to 1.
		Assert.Equal(1, LC.data.levelIndex);
		Assert.True(On(C + "Gameplay/Restart") && !On(C + "GameWin"));
		Win();
		int stars = (int)LC.GetStarsInCurrentLevel();
		Assert.InRange(stars, 1, 3);
		// The count of star images with the starWithoutOutline sprite must equal the 1 to 3 stars
		// the level controller reports.
		Assert.Equal(stars, GameHost.Find(C + "GameWin/Stars").GetComponentsInChildren<Image>(false).Count(i => i.sprite != null && i.sprite.name == "starWithoutOutline"));
	}

	[Fact]
	public void ReplayReplaysTheWonLevelWithoutMovingOn()
	{
		Play();
		Win();
		GameHost.Click(C + "GameWin/Replay");
		GameHost.Run(0.5f);
		Assert.True(On(C + "Gameplay"));
		Win();
		// The index is 1 after both wins and the label still reads Level 1, so replay did not move
		// on.
		Assert.Equal(1, LC.data.levelIndex);
		Assert.Equal("Level 1", GameHost.Find(C + "GameWin/Level").GetComponent<Text>().text);
	}

	// Level 1 gives no stars, so a win adds 0.2 to 0.35 to the bar. The declined cannon is offered
	// next even when it is one of the last three unlocked; else those three are skipped.
	[Theory]
	[InlineData(0.5f, false, false, false)]
	[InlineData(0.9f, false, false, true)]
	[InlineData(0.9f, true, false, false)]
	[InlineData(0.9f, true, true, true)]
	public void CannonUnlockProgressAndTheLastThreeRule(float before, bool inLastThree, bool declined, bool offered)
	{
		Play();
		StaticHelper.gameController.data.cannonUnlockProgress = before;
		// The last-three list and the declined cannon are saved straight to PersistentData before
		// the win reads them.
		if (inLastThree) PersistentData.SaveJsonData(new List<string> { "x", "cannon1" }, "KEY_CANNON_UNLOCK_LAST_3_CANNONS");
		if (declined) PersistentData.SaveJsonData("cannon1", "KEY_CANNON_UNLOCK_NEXT_CANNON");
		Win();
		float after = StaticHelper.gameController.data.cannonUnlockProgress;
		Assert.Equal(offered, On(C + "GameWin/CannonOpen/GetIt"));
		// CannonView is shown unless cannon1 is in the last three and was not declined.
		Assert.Equal(!inLastThree || declined, On(C + "GameWin/CannonView"));
		// Traced: 0.5 rises to between 0.7 and 0.85, which offers nothing; 0.9 is capped at 1, and
		// the cannon is offered.
		if (!inLastThree) Assert.InRange(after, Math.Min(1f, before + 0.2f), Math.Min(1f, before + 0.35f));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void OfferedCannonIsClaimedThroughAnAdOrDeclined(bool claim)
	{
		Play();
		var uc = StaticHelper.unlockController;
		var cannon = uc.cannons.GetByName("cannon1");
		StaticHelper.gameController.data.cannonUnlockProgress = 0.9f;
		// The last three hold unrelated names, so cannon1 can be offered.
		PersistentData.SaveJsonData(new List<string> { "a", "b", "c" }, "KEY_CANNON_UNLOCK_LAST_3_CANNONS");
		Win();
		GameHost.Run(2.5f);
		Assert.NotEqual(Vector3.one, GameHost.Find(C + "GameWin/CannonView/UnlockedText").transform.localScale);
		var glow = GameHost.Find(C + "GameWin/CannonView/UnlockParticles");
		Assert.True(glow.GetComponent<Image>().color.a < 1f);
		glow.GetComponent<AnimatorEventListener>().PlayParticles();
		Assert.True(glow.GetComponent<ParticleSystem>().isPlaying);
		Assert.Null(GameHost.Click(C + (claim ? "GameWin/CannonOpen/GetIt" : "GameWin/NoThanks")));
		GameHost.Run(1.5f);
		Assert.True(GameHost.Find(C + "GameWin/Next").transform.localScale.x > 1f);
		Assert.Equal(claim, uc.IsUnlocked(cannon));
		Assert.Equal(claim ? cannon : uc.cannons.starting, uc.GetSelected<CannonVisualData>());
		// Claiming resets the progress to 0; declining leaves it full at 1.
		Assert.Equal(claim ? 0f : 1f, StaticHelper.gameController.data.cannonUnlockProgress);
		PersistentData.TryLoadJsonData("KEY_CANNON_UNLOCK_LAST_3_CANNONS", out List<string> last);
		// Claiming appends cannon1 and drops the oldest entry: a,b,c becomes b,c,cannon1.
		Assert.Equal(claim ? "b,c,cannon1" : "a,b,c", string.Join(",", last));
		// Declining stores cannon1 as the next cannon, so it is offered again.
		Assert.Equal(!claim, PersistentData.TryLoadJsonData("KEY_CANNON_UNLOCK_NEXT_CANNON", out string next) && next == "cannon1");
		GameHost.Click(C + "GameWin/Next");
		GameHost.Run(0.5f);
		Transform model = LC.currentLevel.GetCannons()[0].transform.Find("Visual").GetChild(0);
		Assert.Equal("CannonModel " + (claim ? "cannon1" : "cannon0") + "(Clone)", model.name);
		// Reflection reads the Animator's non-public m_Bools dictionary to confirm that the new
		// level's cannon model got Shoot.
		var triggers = (Dictionary<string, bool>)typeof(Animator).GetField("m_Bools", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(model.GetComponent<Animator>());
		Assert.True(triggers["Shoot"]);
	}

	// Skip needs skip_lose_req (2) tries; it waits for the rewarded ad, then moves on a level.
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void LoseScreenOffersSkipOnlyAfterEnoughTries(int tries)
	{
		Lose(tries);
		Assert.True(On(C + "GameOver/RestartState/Restart") && !On(C + "GameOver/ChallengeState"));
		Assert.Equal(tries >= 2, On(C + "GameOver/RestartState/Skip"));
		GameHost.Run(1.2f);
		Assert.Equal(0f, GameHost.Find(C + "GameOver/Title").GetComponent<Text>().color.g);
		if (tries < 2)
		{
			GameHost.Click(C + "GameOver/RestartState/Restart");
			Assert.Equal(tries + 1, LC.currentLevelTries);
			Assert.Equal(2, LC.data.levelIndex);
			return;
		}
		SaykitAds.ShowDoubleGemVideo(null, null);
		GameHost.Run(0.1f);
		GameHost.Click(C + "GameOver/RestartState/Skip");
		// The ad spinner's timer starts at 9; within three seconds the level index moves from 2 to
		// 3 and the spinner is gone.
		Assert.Equal("9", GameHost.Find(C + "GameOver/AdFetchSpinner/Timer").GetComponent<Text>().text);
		Until(() => LC.data.levelIndex == 3, 3f);
		Assert.False(On(C + "GameOver/AdFetchSpinner"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LostChallengeOffersRematchOrGivingUp(bool rematch)
	{
		Menu();
		LC.data.levelIndex = 3;
		// With levelsWithoutChallenge at 99, StartLevel at index 3 builds a challenge, and
		// LevelFailed loses it at once.
		LC.data.levelsWithoutChallenge = 99;
		LC.StartLevel();
		LC.LevelFailed();
		GameHost.Run(1f);
		Assert.True(On(C + "GameOver/RematchState/Rematch") && On(C + "GameOver/ChallengeState"));
		Assert.Equal(-40f, GameHost.Find(C + "GameOver/ChallengeState/Boss").GetComponent<RectTransform>().anchoredPosition.y, 3);
		GameHost.Click(C + (rematch ? "GameOver/RematchState/Rematch" : "GameOver/RematchState/GiveUp"));
		GameHost.Run(0.5f);
		Assert.False(On(C + "GameOver"));
		// Rematch replays a challenge level; giving up loads a normal one.
		Assert.Equal(rematch, LC.currentLevel.IsChallenge());
	}

	// The coin pile raises one of its six coins to the top: one step per 100 coins, from 0 to 5.
	[Theory]
	[InlineData(-50, 0)]
	[InlineData(250, 2)]
	[InlineData(900, 5)]
	public void CoinCounterShowsCoinsAndRaisesThePileCoin(int coins, int index)
	{
		Menu();
		var pile = GameHost.Find(C + "HeaderCoins/Pile").transform;
		// Passing no second argument animates the pile, so its scale is off one just after the
		// add.
		StaticHelper.gameController.AddCoins(10);
		GameHost.Run(0.1f);
		Assert.Equal("10", GameHost.Find(C + "HeaderCoins/Value").GetComponent<Text>().text);
		Assert.NotEqual(Vector3.one, pile.localScale);
		// AddAmount raises the shown value by 5 to 15 without going through the game controller.
		D.headerCoins.AddAmount(5);
		Assert.Equal("15", GameHost.Find(C + "HeaderCoins/Value").GetComponent<Text>().text);
		// Taking 10 back brings the total to 0, so the next add sets it to exactly coins.
		StaticHelper.gameController.AddCoins(-10);
		var coin = pile.GetChild(index);
		StaticHelper.gameController.AddCoins(coins, false);
		D.headerCoins.UpdateValue();
		Assert.Equal(coins.ToString(), GameHost.Find(C + "HeaderCoins/Value").GetComponent<Text>().text);
		// The coin taken before the update ends up last among the pile's six children. For
		// example, 250 coins gives 250 / 100 = 2, so child 2 moves to index 5; -50 stays at 0 and
		// 900 stops at 5.
		Assert.Equal(coin, pile.GetChild(5));
	}

	// Slot i shows the full key below the amount; a key reaching the header bounces even at none.
	[Theory]
	[InlineData(0, 0)]
	[InlineData(3, 3)]
	public void KeySlotsFillFromTheKeyCount(int keys, int full)
	{
		Menu();
		StaticHelper.keyController.data.keys = keys;
		D.keysHeader.Show();
		var slots = D.keysHeader.container;
		// Each slot's first child is the full key and its second the empty key; three keys give
		// three full slots and two empty ones.
		Assert.Equal(full, Enumerable.Range(0, 5).Count(i => slots.GetChild(i).GetChild(0).gameObject.activeSelf));
		Assert.Equal(5 - full, Enumerable.Range(0, 5).Count(i => slots.GetChild(i).GetChild(1).gameObject.activeSelf));
		// Called with no assertion: it must not throw even when there are no keys.
		D.keysHeader.OnKeyReachedUI();
	}

	[Theory]
	[InlineData(0, "Level 1")]
	[InlineData(19, "-")]
	public void LevelHeaderShowsTheLevelNumber(int index, string label)
	{
		Play();
		GameHost.Run(1f);
		Assert.Equal(1f, D.headerLevel.GetComponent<CanvasGroup>().alpha);
		LC.data.levelIndex = index;
		D.headerLevel.Show();
		// Index 0 shows "Level 1"; index 19 shows "-".
		Assert.Equal(label, GameHost.Find(C + "HeaderLevel/Level").GetComponent<Text>().text);
		Assert.Equal(StaticHelper.gameController.localizedFont, GameHost.Find(C + "HeaderLevel/Level").GetComponent<Text>().font);
		Assert.Equal(3f, D.headerLevel.GetComponentInChildren<StarUI>(true).pActualFullValue);
		// A flying star with no target drifts up and is gone.
		StarUI drifting = GameBuilder.FlyingStarTemplate(D.transform);
		drifting.gameObject.SetActive(true);
		drifting.AnimateSpawnUI();
		GameHost.Run(10f);
		// After ten seconds the star is destroyed, and a destroyed Unity object compares equal to
		// null.
		Assert.True(drifting == null);
	}

	[Fact]
	public void SettingsOpenAndSaveSoundAndHaptics()
	{
		// A fixed save path is made here so the second Menu boots on the same save and reads back
		// the toggles.
		string save = Path.Combine(Path.GetTempPath(), "obtator-" + Guid.NewGuid().ToString("N"));
		Menu(save);
		const string S = C + "MainMenu/Settings/";
		GameHost.Click(S + "SettingsButton");
		GameHost.Run(0.5f);
		Assert.Equal(0f, GameHost.Find(S + "Sound").GetComponent<RectTransform>().anchoredPosition.y);
		GameHost.Click(S + "Sound");
		GameHost.Click(S + "Haptic");
		Assert.Contains("consent", Log(() => GameHost.Click(S + "GDPR")));
		Assert.Null(GameHost.Click(S + "Restore"));
		Menu(save);
		// Both toggles were clicked once, and after the reboot both load as off, with matching
		// icons.
		Assert.False(PersistentData.LoadSoundState() || PersistentData.LoadHapticState());
		Assert.Equal("soundOff", GameHost.Find(S + "Sound/Icon").GetComponent<Image>().sprite.name);
		Assert.Equal("hapticOff", GameHost.Find(S + "Haptic/Icon").GetComponent<Image>().sprite.name);
	}

	// Shown after the win that reaches rate_us_after_level (5); only five stars open the store.
	[Theory]
	[InlineData(4, false)]
	[InlineData(5, true)]
	public void RatePopupOpensTheStoreOnlyOnFiveStars(int stars, bool store)
	{
		Play();
		LC.data.levelIndex = 3;
		Win();
		GameHost.Run(0.5f);
		const string R = C + "AndroidRate/Popup/";
		// Rate stays disabled until a star is picked, and GameHost.Click then returns "button
		// disabled: " followed by the path.
		Assert.Equal("button disabled: " + R + "Rate", GameHost.Click(R + "Rate"));
		GameHost.Click(R + "Stars/Star" + stars);
		Assert.Equal(store, Log(() => GameHost.Click(R + "Rate")).Contains("rating page"));
		GameHost.Run(0.5f);
		Assert.False(On(C + "AndroidRate"));
		Assert.True(PersistentData.IsPerfectClicked && GameController.canDoMenu);
	}

	[Theory]
	[InlineData("Yes", true)]
	[InlineData("No", false)]
	public void EarlyRatePopupClosesAndRatesOnYes(string button, bool store)
	{
		Menu();
		D.androidRateEarly.Show();
		GameHost.Run(0.5f);
		// canDoMenu is false while the early popup is up and true again once it closes.
		Assert.False(GameController.canDoMenu);
		Assert.Equal(store, Log(() => GameHost.Click(C + "AndroidRateEarly/Popup/" + button)).Contains("rating page"));
		GameHost.Run(0.5f);
		Assert.False(On(C + "AndroidRateEarly"));
		Assert.True(GameController.canDoMenu);
	}

	[Fact]
	public void EscapeAsksToQuitAndNoKeepsBackWorking()
	{
		Menu();
		// Escape opens the quit popup; after No closes it, a second Escape opens it again.
		GameHost.Key("Escape");
		GameHost.Click(C + "QuitGame/Popup/No");
		GameHost.Run(1f);
		Assert.False(On(C + "QuitGame/Popup"));
		GameHost.Key("Escape");
		GameHost.Run(1f);
		Assert.Null(GameHost.Click(C + "QuitGame/Popup/Yes"));
		Assert.True(EngineLoop.QuitRequested);
		// The next test is a new process: the singletons no longer shut down.
		foreach (var t in new[] { typeof(Singleton<LevelController>), typeof(Singleton<GameController>), typeof(Singleton<GameInput>) })
			t.GetField("shuttingDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
	}

	[Fact]
	public void LevelWipeCoversThenReveals()
	{
		Menu();
		var calls = new List<string>();
		var wipe = StaticHelper.levelTransition.GetComponentInChildren<Image>(true);
		// The first callback records the material's _Anim value at the moment it runs.
		StaticHelper.levelTransition.DOTransition(() => calls.Add("hide " + wipe.material.GetFloat("_Anim")), () => calls.Add("done"));
		GameHost.Run(1.1f);
		// After 1.1 seconds only the first callback has run, with _Anim at 1.25. After another
		// second the second one has run, the wipe is inactive and _Anim is back at 0.
		Assert.Equal(new[] { "hide 1.25" }, calls);
		GameHost.Run(1f);
		Assert.Equal(new[] { "hide 1.25", "done" }, calls);
		Assert.False(wipe.gameObject.activeSelf);
		Assert.Equal(0f, wipe.material.GetFloat("_Anim"));
	}
}
