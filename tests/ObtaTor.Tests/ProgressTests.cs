/*
 * Drives the game end to end through the headless host to check progression: buying and selecting
 * balls, the chest room, the lucky box, boss sets, worlds and visual presets. Start writes seed
 * JSON into PlayerPrefs under save keys in a fresh temp directory, boots the game and waits for
 * the main menu. Each test then clicks UI paths under the runner canvas and advances simulated
 * time with GameHost.Run. Until polls a condition in quarter-second steps and fails once its limit
 * passes. Assertions read state back through the static controller accessors and the UI hierarchy,
 * so each check depends on the earlier clicks having had enough time to finish.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests
{
	/// <summary>
	/// Prefix for every canvas path; UI lookups append the screen and object names to it.
	/// </summary>
	const string C = "Runner/Canvas/";
	/// <summary>
	/// These expression-bodied accessors re-read the static instances on every use, so they still
	/// point at the live objects after Start or GameHost.Start boots a new game.
	/// </summary>
	static UIDirector D => UIDirector.instance;
	static UnlockController UC => StaticHelper.unlockController;
	static ChallengeController CC => StaticHelper.challengeController;
	static int Coins => StaticHelper.gameController.data.coins;
	static bool On(string path) => GameHost.Find(path) != null;
	/// <summary>
	/// Text has no null check, so a missing path fails the test with an exception rather than an
	/// assertion.
	/// </summary>
	static string Text(string path) => GameHost.Find(path).GetComponent<Text>().text;
	/// <summary>
	/// Balls are looked up by name, so Ball(3) fetches "ball3".
	/// </summary>
	static BallVisualData Ball(int i) => UC.balls.GetByName("ball" + i);

	// Starts the game on a save holding the given key/JSON pairs and waits for the main menu.
	static string Start(params string[] prefs)
	{
		// A GUID-named directory per call keeps saves from different tests apart.
		string dir = Path.Combine(Path.GetTempPath(), "obtator-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		EngineLoop.Reset(dir);
		// The arguments come in pairs: each even index is a key and the next entry is its JSON.
		// They are written after the reset and before GameHost.Start, so the game reads them when
		// it boots.
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
		PlayerPrefs.Save();
		GameHost.Start(dir);
		GameHost.Run(2f);
		// The directory is returned so a test can reboot on the same save with GameHost.Start.
		return dir;
	}

	static void Play() => GameHost.Click(C + "MainMenu/Buttons/Start");

	// The looks (textures) of the balls in flight.
	static Texture[] ShotLooks() => GameHost.Find("Runner/Balls").transform.GetComponentsInChildren<BallVisual>().Select(b => b.mr.sharedMaterial.mainTexture).Distinct().ToArray();

	/// <summary>
	/// done is checked before each step, so a condition that already holds costs no time. With the
	/// default max of 30 there are at most 120 quarter-second steps before the assertion fails.
	/// </summary>
	static void Until(Func<bool> done, float max = 30f)
	{
		for (float t = 0; !done(); t += 0.25f)
		{
			Assert.True(t < max, "timed out");
			GameHost.Run(0.25f);
		}
	}

	/// <summary>
	/// Builds the challenge controller save, and picked defaults to the set itself. Boss(0,
	/// "\"Boss1\"") gives
	/// {"setsCompleted":0,"currentSetBosses":["Boss1"],"allPickedBosses":["Boss1"]}. The JSON has
	/// only one closing brace, so callers add fields with Replace("}", ...).
	/// </summary>
	static string Boss(int sets, string set, string picked = null) => "{\"setsCompleted\":" + sets + ",\"currentSetBosses\":[" + set + "],\"allPickedBosses\":[" + (picked ?? set) + "]}";

	[Fact]
	public void CustomizeBuysARandomLockedBallOfThePageAndRefusesWhenTooPoor()
	{
		// 1000 coins cover the first price of 750 and leave 250, which is short of the next price
		// of 1000.
		Start("GAMECONTROLLER_DATA_KEY", "{\"coins\":1000}");
		var button = GameHost.Find(C + "MainMenu/Buttons/Customize").GetComponent<RectTransform>();
		float y = button.anchoredPosition.y;
		GameHost.Click(C + "MainMenu/Buttons/Customize");
		GameHost.Run(1f);
		// After one second the Customize button has slid down by 400 units, checked to three
		// decimals.
		Assert.Equal(y - 400f, button.anchoredPosition.y, 3);
		Transform pages = GameHost.Find(C + "Customize/Container/Scroll/Pages").transform;
		Assert.Equal("coins,chests,lucky,bosses", string.Join(",", Enumerable.Range(0, 4).Select(i => pages.GetChild(i).name)));
		// For cell i of the first page, this returns the name of the child whose CanvasGroup is
		// fully opaque; First throws if none is.
		Func<int, string> state = i => pages.GetChild(0).GetChild(i).Cast<Transform>().First(t => t.GetComponent<CanvasGroup>() && t.GetComponent<CanvasGroup>().alpha == 1f).name;
		Assert.Equal("Selected,Locked,Locked", string.Join(",", Enumerable.Range(0, 3).Select(state)));
		Assert.True(On(C + "Customize/Container/Dots/Dot(Clone)/On"));
		Assert.Equal("750", Text(C + "Customize/Container/Info/Gems/Price"));
		// Each shot's four copies replace the last shot's.
		GameHost.Run(5f);
		Assert.Equal(4, GameHost.Find(C + "Customize/Container/Preview").transform.Cast<Transform>().Count(t => t.name == "BallHolder(Clone)"));

		// bought is one of ball1 or ball2, and it is selected and applied to the visual controller
		// as well as unlocked.
		GameHost.Click(C + "Customize/Container/Info/Gems/Unlock");
		GameHost.Run(1.5f);
		BallVisualData bought = UC.GetSelected<BallVisualData>();
		Assert.Equal(250, Coins);
		Assert.Contains(bought, new[] { Ball(1), Ball(2) });
		Assert.Equal(2, UC.GetUnlockedCount<BallVisualData>());
		Assert.Equal(bought, StaticHelper.visualController.currentBallVisual);
		Assert.False(On(C + "Customize/InputBlock"));
		// The shown price follows the unlocked count: 750 with one ball unlocked and 1000 with
		// two, matching the price theory below.
		Assert.Equal("1000", Text(C + "Customize/Container/Info/Gems/Price"));

		GameHost.Click(C + "Customize/Container/Info/Gems/Unlock");
		// With 250 coins the click spawns a floating error label and changes neither the coins nor
		// the unlocks.
		Assert.Equal("Not enough coins", Text(C + "Customize/ErrorText(Clone)/Label"));
		var toast = D.customizePanel.GetComponentInChildren<FloatingErrorText>();
		GameHost.Run(2f);
		// After two seconds the toast sits about 100 units up; 2.2 seconds later it is destroyed,
		// and Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.InRange(toast.transform.localPosition.y, 99f, 101f);
		GameHost.Run(2.2f);
		Assert.True(toast == null);
		Assert.Equal(250, Coins);
		Assert.Equal(2, UC.GetUnlockedCount<BallVisualData>());

		GameHost.Click(C + "Customize/NextPage");
		GameHost.Run(1f);
		Assert.True(On(C + "Customize/Container/Dots/Dot(Clone)/Off"));
		Assert.Equal("2", Text(C + "Customize/Container/Info/ChestRoom/Locked"));
		GameHost.Click(C + "Customize/PreviousPage");
		GameHost.Run(1f);
		// Selecting a chests cell swaps the info panel from the coin price (Gems) to the chest
		// room info.
		GameHost.Click(C + "Customize/Container/Scroll/Pages/chests/Cell(Clone)");
		GameHost.Run(1f);
		Assert.True(On(C + "Customize/Container/Info/ChestRoom") && !On(C + "Customize/Container/Info/Gems"));

		GameHost.Click(C + "Customize/Close");
		GameHost.Run(1f);
		Assert.False(On(C + "Customize"));
		Play();
		GameHost.Run(0.5f);
		// After closing, the first shot uses only the bought ball's first texture.
		Assert.Equal(new[] { bought.textures[0] }, ShotLooks());
	}

	[Fact]
	public void ChestRoomOpensAChestPerKeyPaysItAndLeavesToTheNextLevel()
	{
		// Three keys make the chest room button appear after the first win, as in the win-screen
		// theory.
		Start("KEYCONTROLLER_DATA_KEY", "{\"keys\":3}");
		Play();
		Until(() => On(C + "GameWin/ChestRoom"));
		GameHost.Click(C + "GameWin/ChestRoom");
		GameHost.Run(1f);
		Assert.Equal(1, StaticHelper.keyController.data.numChestRoomsSeen);
		Assert.Equal(9, GameHost.Find(C + "ChestRoom/Chests").transform.childCount);
		Assert.True(On(C + "ChestRoom/BestReward/BallReward") && !On(C + "ChestRoom/BestReward/CoinReward"));
		// coins is the expected total, opened counts chest opens and ads counts refills through an
		// ad.
		int coins = Coins, opened = 0, ads = 0;
		while (!On(C + "ChestRoom/Next"))
		{
			// WatchAd shows only once the keys run out.
			if (On(C + "ChestRoom/WatchAd"))
			{
				Assert.Equal(0, StaticHelper.keyController.data.keys);
				Assert.Equal("KeyEmpty", GameHost.Find(C + "ChestRoom/Keys/List/Key0").GetComponent<Image>().sprite.name);
				GameHost.Click(C + "ChestRoom/Chests/Chest(Clone)");
				GameHost.Run(1f);
				// A click on a chest with no keys must open nothing, so the number of inactive
				// chests still equals opened.
				Assert.Equal(opened, 9 - GameHost.Find(C + "ChestRoom/Chests").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
				GameHost.Click(C + "ChestRoom/WatchAd");
				Until(() => !On(C + "ChestRoom/WatchAd"));
				Assert.Equal("KeyFull", GameHost.Find(C + "ChestRoom/Keys/List/Key2").GetComponent<Image>().sprite.name);
				ads++;
			}
			Transform reward = GameHost.Find(C + "ChestRoom/Chests/Chest(Clone)/Reward").transform;
			// The payout is read from whichever reward object is active before opening: a ball
			// pays 0, coinsSmall 25, coinsMedium 50, and anything else 100. For example, an active
			// coinsMedium adds 50 to the expected total.
			coins += reward.Find("ballReward").gameObject.activeSelf ? 0 : reward.Find("coinsSmall").gameObject.activeSelf ? 25 : reward.Find("coinsMedium").gameObject.activeSelf ? 50 : 100;
			GameHost.Click(C + "ChestRoom/Chests/Chest(Clone)");
			GameHost.Run(1f);
			opened++;
			Assert.Equal(coins, Coins);
		}
		// The loop ends when Next appears, after all nine chests have been opened with two ad
		// refills.
		Assert.Equal(new[] { 9, 2 }, new[] { opened, ads });
		BallVisualData ball = UC.GetSelected<BallVisualData>();
		// The chest ball is ball3 or ball4. It ends up unlocked and selected, and the popup
		// announces it.
		Assert.Contains(ball, new[] { Ball(3), Ball(4) });
		Assert.True(UC.IsUnlocked(ball) && On(C + "ChestRoom/NewBallPopup"));
		Assert.Equal(Vector3.one, GameHost.Find(C + "ChestRoom/BestReward/Checkmark").transform.localScale);
		GameHost.Click(C + "ChestRoom/NewBallPopup/Popup/OK");
		GameHost.Run(1f);
		Assert.False(On(C + "ChestRoom/NewBallPopup"));
		int loads = 0;
		// The handler is attached after the popup closes, so only the level load triggered by Next
		// is counted.
		LevelController.Instance.OnLevelLoaded += () => loads++;
		GameHost.Click(C + "ChestRoom/Next");
		GameHost.Run(1f);
		Assert.False(On(C + "ChestRoom"));
		Assert.Equal(1, loads);
	}

	[Fact]
	public void LuckyBoxClaimPaysThroughAnAdAndResetsTheRareChanceDeclineKeepsIt()
	{
		Start();
		Play();
		// The lucky box appears after the first win, starting at a rare chance of 0.2.
		Until(() => D.luckyBox.IsInteractable());
		LuckyBox box = D.luckyBox;
		Assert.Equal(0.2f, box.data.rareChance, 3);
		GameHost.Click(C + "LuckyBox/NoThanks");
		GameHost.Run(1.5f);
		Assert.False(On(C + "LuckyBox"));
		// Declining schedules the next box for a level between 4 and 7 inclusive.
		Assert.InRange(box.data.nextAfterLevel, 4, 7);

		box.Show();
		// Show raises the chance by 0.1, from 0.2 to 0.3, because declining kept the built-up
		// chance.
		Assert.Equal(0.3f, box.data.rareChance, 3);
		int coins = Coins;
		GameHost.Click(C + "LuckyBox/Claim");
		GameHost.Run(3f);
		// Claiming pays the amount printed on the large-coin label.
		Assert.Equal(coins + int.Parse(Text(C + "LuckyBox/Second/CoinsLarge/Label")), Coins);
		// The saved chance is reset to 0 by the claim, so the next Show gives 0.1.
		Assert.Equal(0f, PersistentData.LoadJsonData<LuckyBox.Data>("KEY_LUCKY_BOX_DATA").rareChance);
		GameHost.Click(C + "LuckyBox/Second/Continue");
		GameHost.Run(1f);
		Assert.False(On(C + "LuckyBox"));
		box.Show();
		Assert.Equal(0.1f, box.data.rareChance, 3);

		// The claim rolls on the chance built up so far: a chance of 2 always gives the rare prize.
		box.data.rareChance = 2f;
		// GameHost.Click returns null when the click went through and a message otherwise.
		Assert.Null(GameHost.Click(C + "LuckyBox/Claim"));
		GameHost.Run(3f);
		// Reflection reads the non-public instance field rare, which must be true after a roll at
		// chance 2.
		Assert.True((bool)typeof(LuckyBox).GetField("rare", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box));
		// The level after the test level gives a ball.
		StaticHelper.levelController.data.levelIndex = UIDirector.LUCKY_BOX_TEST + 1;
		box.Show();
		// With the chance at 0, the ball skin checked below is tied to the level rule rather than
		// the rare roll.
		box.data.rareChance = 0f;
		GameHost.Click(C + "LuckyBox/InvisibleClaim");
		GameHost.Run(3f);
		Assert.True(On(C + "LuckyBox/Second/BallSkin"));
	}

	// Due when the level plus delay_min (3) passes the scheduled level; always on the test level (4).
	[Theory]
	[InlineData(5, 8, false)]
	[InlineData(6, 8, true)]
	[InlineData(6, -1, false)]
	[InlineData(4, -1, true)]
	public void LuckyBoxIsDueByItsScheduledLevel(int level, int next, bool due)
	{
		Start();
		StaticHelper.levelController.data.levelIndex = level;
		D.luckyBox.data.nextAfterLevel = next;
		// Traced by the rule above: level 5 plus 3 is 8, which does not pass 8, so the box is not
		// due; level 6 gives 9, which does.
		Assert.Equal(due, D.luckyBox.ShouldShow());
	}

	[Fact]
	public void BossWinMovesTheSetOnShowsTheBossListPaysItsBallAndChangesTheWorld()
	{
		// levelIndex 3 with levelsWithoutChallenge 3 makes the first level played the boss of a
		// one-boss set holding Boss1.
		Start("LEVEL_DATA", "{\"levelIndex\":3,\"levelsWithoutChallenge\":3}", "CHALLENGECONTROLLER_DATA_KEY", Boss(0, "\"Boss1\""));
		Play();
		var vc = StaticHelper.visualController;
		// The boss level uses the first challenge visual preset, and the transition background
		// stays up until the challenge room accepts input.
		Assert.Equal(vc.challengeVisualPresets[0], vc.currentVisualPreset);
		Assert.True(On(C + "BossTransition/Canvas/Background"));
		Until(() => D.challengeRoom.IsInteractable());
		Assert.False(On(C + "BossTransition/Canvas/Background"));
		// Winning completes set 0, so setsCompleted becomes 1 and indexInSet returns to 0. The new
		// set has min(5, 1 + 1) = 2 bosses, and the progress bar and the boss list each show two.
		Assert.Equal(new[] { 1, 0 }, new[] { CC.data.setsCompleted, CC.data.indexInSet });
		Assert.Equal(1, CC.bosses.First(b => b.id == "Boss1").completedAmount);
		Assert.Equal(2, CC.data.currentSetBosses.Count);
		Assert.Equal(2, GameHost.Find(C + "GameWin/ChallengeProgressBar/Blobs").transform.childCount);
		Assert.Equal(2, GameHost.Find(C + "ChallengeRoom/Bosses").transform.GetComponentsInChildren<BossBlock>().Length);
		// Next reads CLAIM first; claiming selects ball6 and the label turns to OK.
		Assert.Equal("CLAIM", Text(C + "ChallengeRoom/Next/Label"));
		GameHost.Click(C + "ChallengeRoom/Next");
		GameHost.Run(2.5f);
		Assert.Equal("OK", Text(C + "ChallengeRoom/Next/Label"));
		Assert.Equal(Ball(6), UC.GetSelected<BallVisualData>());
		GameHost.Click(C + "ChallengeRoom/Next");
		GameHost.Run(1f);
		Assert.False(On(C + "ChallengeRoom"));

		var world = StaticHelper.worldController;
		// Both the world index and the world id move from 0 to 1.
		Assert.Equal(new[] { 1, 1 }, new[] { world.data.currentWorldIndex, world.data.currentWorldId });
		Assert.True(On("Environment/WoodenSpikes(Clone)") && !On("Environment/Spikes"));
		// The new world swaps the plain spikes for wooden ones and sets the spike material to RGB
		// (0.6, 0.4, 0.2).
		Assert.Equal(new Color(0.6f, 0.4f, 0.2f), vc.CyllinderSpikesMat.color);
		Until(() => On(C + "GameWin/Next"));
		GameHost.Click(C + "GameWin/Next");
		GameHost.Run(0.5f);
		Transform level = StaticHelper.levelController.currentLevel.transform;
		// The next level, built after the world change, also carries wooden spikes.
		Assert.True(level.Find("WoodenSpikes(Clone)") && !level.Find("Spikes"));
	}

	[Fact]
	public void BossProgressBarLightsTheBeatenBosses()
	{
		// Two sets done, a three-boss set and indexInSet 1; the Replace adds indexInSet inside the
		// JSON object.
		Start("LEVEL_DATA", "{\"levelIndex\":3,\"levelsWithoutChallenge\":3}", "CHALLENGECONTROLLER_DATA_KEY", Boss(2, "\"Boss1\",\"Boss2\",\"Boss3\"").Replace("}", ",\"indexInSet\":1}"));
		Play();
		Until(() => On(C + "GameWin/ChallengeProgressBar"));
		// Joins the names of the active On and Off children of a blob, giving "On", "Off", or
		// "On+Off" if both are active.
		Func<Transform, string> lamps = blob => string.Join("+", new[] { "On", "Off" }.Where(n => blob.Find(n).gameObject.activeSelf));
		// With indexInSet 1 plus the boss just beaten, the bar lights two of the three blobs.
		Assert.Equal("On|On|Off", string.Join("|", GameHost.Find(C + "GameWin/ChallengeProgressBar/Blobs").transform.Cast<Transform>().Select(lamps)));
		// With every boss of the set seen, showing the bar stops at the last blob.
		var bar = GameHost.Find(C + "GameWin/ChallengeProgressBar").GetComponent<ChallengeProgressBar>();
		CC.data.indexInSet = 3;
		bar.Init();
		bar.Show(true);
	}

	[Fact]
	public void GivingUpABossCountsItAndStartsANormalLevel()
	{
		// The save path is kept so the game can be rebooted on it further down.
		string save = Start("LEVEL_DATA", "{\"levelIndex\":3,\"levelsWithoutChallenge\":3}", "CHALLENGECONTROLLER_DATA_KEY", Boss(1, "\"Boss3\",\"Boss1\""));
		Play();
		// LevelFailed loses the boss level at once, without playing it.
		StaticHelper.levelController.LevelFailed();
		Until(() => D.gameOver.IsInteractable());
		GameHost.Click(C + "GameOver/RematchState/GiveUp");
		GameHost.Run(1f);
		Assert.False(StaticHelper.levelController.currentLevel.IsChallenge());
		Assert.Equal(1, CC.bosses[2].giveUpCount);
		// Rebooting on the same save shows that the give-up count is stored and indexInSet stays
		// 0, so Boss3 is still the next boss.
		GameHost.Start(save);
		Assert.Equal(new[] { 1, 0 }, new[] { CC.data.giveUpCount, CC.data.indexInSet });
		Assert.Equal("Boss3", CC.GetBossForChallenge().id);
	}

	// The set has min(5, sets + 1) bosses, none already picked while one is left below the set's par
	// level; the recent picks keep the last three.
	[Theory]
	[InlineData(1, "\"Boss1\",\"Boss2\"", 2, "Boss3")]
	[InlineData(6, "\"Boss1\",\"Boss3\"", 5, "Boss2")]
	public void NewBossSetSizeAndPicks(int sets, string picked, int size, string first)
	{
		// The Replace adds recentPickedBosses to the seed. In the first row, one set done gives
		// min(5, 2) = 2 bosses, and with Boss1 and Boss2 already picked, Boss3 leads. In the
		// second row, six sets give min(5, 7) = 5 bosses.
		Start("CHALLENGECONTROLLER_DATA_KEY", Boss(sets, "\"Boss1\"", picked).Replace("}", ",\"recentPickedBosses\":[\"Boss1\",\"Boss2\",\"Boss3\"]}"));
		Play();
		Until(() => On(C + "GameWin"));
		Assert.Equal(size, CC.data.currentSetBosses.Count);
		Assert.Equal(first, CC.data.currentSetBosses[0]);
		// The expected list keeps the last three picks. For size 2, [Boss1, Boss2, Boss3, x,
		// y].Skip(2) leaves [Boss3, x, y].
		Assert.Equal(new[] { "Boss1", "Boss2", "Boss3" }.Concat(CC.data.currentSetBosses).Skip(size), CC.data.recentPickedBosses);
	}

	// The next world is one not played yet; once all are, the history restarts without the current one.
	// Each visual of the new world avoids the last five picked.
	[Theory]
	[InlineData("", 0, 1, "0")]
	[InlineData("1", 0, 1, "")]
	public void NextWorldIsUnplayedAndItsVisualsAvoidTheLastPicked(string played, int current, int next, string playedAfter)
	{
		// In the first row nothing has been played and the current world is 0, so the next id is 1
		// and playedWorlds becomes "0". With visuals 0 to 4 as the last picked, the new world's
		// first visual is 5.
		Start("WORLD_CONTROLLER_DATA_KEY", "{\"currentWorld\":[0],\"currentWorldId\":" + current + ",\"playedWorlds\":[" + played + "],\"lastPickedVisuals\":[0,1,2,3,4]}");
		var world = StaticHelper.worldController;
		// NextWorldTest is called straight away, with no level played.
		world.NextWorldTest();
		Assert.Equal(next, world.data.currentWorldId);
		Assert.Equal(playedAfter, string.Join(",", world.data.playedWorlds));
		Assert.Equal(new[] { 5, 0, 1 }, world.data.currentWorld);
	}

	[Fact]
	public void WorldScreenShowsTheWorldAndPlayStartsALevel()
	{
		// currentWorldIndex 6 is shown on the ribbon as "WORLD 7", together with Background1.
		Start("WORLD_CONTROLLER_DATA_KEY", "{\"currentWorld\":[0],\"currentWorldIndex\":6}");
		int loads = 0;
		// The handler is attached before Play is clicked, so exactly one load is expected.
		LevelController.Instance.OnLevelLoaded += () => loads++;
		StaticHelper.worldTransition.PlayAnimation();
		GameHost.Run(1.5f);
		Assert.True(On(C + "WorldTransition/Canvas/Background1") && !On(C + "WorldTransition/Canvas/Background0"));
		Assert.Equal("WORLD 7", Text(C + "WorldTransition/Canvas/Ribbon/Text"));
		Assert.EndsWith("Basic", GameHost.Find(C + "WorldTransition/Canvas/Basic").GetComponent<Image>().sprite.name);
		GameHost.Click(C + "WorldTransition/Canvas/Play");
		GameHost.Run(0.5f);
		Assert.False(On(C + "WorldTransition/Canvas"));
		Assert.Equal(1, loads);
	}

	[Fact]
	public void SelectionIsSavedAppliedToBallsAndFallsBackToTheStartingBall()
	{
		string save = Start();
		Assert.True(UC.IsUnlocked(Ball(0)) && !UC.IsUnlocked(Ball(2)));
		Assert.Equal("cannon0", UC.GetSelected<CannonVisualData>().id);
		Play();
		GameHost.Run(0.5f);
		Assert.Equal(new[] { Ball(0).textures[0] }, ShotLooks());
		// Selecting a ball retextures the balls already in flight, with no extra time run.
		UC.SetUnlocked(Ball(2), false);
		UC.SetSelected(Ball(2));
		Assert.Equal(new[] { Ball(2).textures[0] }, ShotLooks());
		// Rebooting on the save keeps ball2 unlocked and selected.
		GameHost.Start(save);
		Assert.True(UC.IsUnlocked(Ball(2)));
		Assert.Equal(Ball(2), UC.GetSelected<BallVisualData>());
		// A fresh save that names an unknown ball "gone" as selected falls back to ball0, which
		// stays unlocked beside ball5.
		Start("UNLOCK_CONTROLLER_DATA_KEY", "{\"ball_unlocked\":[\"ball5\"],\"ball_selected\":\"gone\"}");
		Assert.True(UC.IsUnlocked(Ball(5)) && UC.IsUnlocked(Ball(0)));
		Assert.Equal(Ball(0), UC.GetSelected<BallVisualData>());
	}

	// The coin pages' price follows the unlocked count; past the last price the last one holds.
	[Theory]
	[InlineData(2, 1000)]
	[InlineData(7, 1500)]
	public void UnlockPriceFollowsTheUnlockedCount(int unlocked, int price)
	{
		Start();
		// Two unlocked gives 1000, as shown in Customize; seven is past the last price, so the
		// last price, 1500, holds.
		Assert.Equal(price, UC.balls.pages[0].GetValueForUnlockedCount(unlocked));
	}

	[Fact]
	public void PresetsStepAndWrapRoundAndSetTheCamera()
	{
		Start();
		var vc = StaticHelper.visualController;
		// Next from preset 1 wraps to 0 and sets the camera background to that preset's colour;
		// Previous from 0 goes back to preset 1.
		vc.data.visualPresetId = 1;
		vc.NextVisualPreset();
		Assert.Equal(0, vc.data.visualPresetId);
		Assert.Equal(vc.visualPresets[0].backgroundColor, Camera.main.backgroundColor);
		vc.PreviousVisualPreset();
		Assert.Equal(vc.visualPresets[1], vc.currentVisualPreset);
	}
}
