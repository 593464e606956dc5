/*
 * End-to-end tests that drive the game through GameHost, each starting from GameHost.Start. A test
 * advances simulated time with Run, presses UI objects by hierarchy path, and sends touches and
 * keys. It then checks the result through objects found by path, component fields, private fields
 * read or set by reflection, and data saved through PersistentData. Play is the usual setup, and
 * Until lets a test wait for a game condition. Singletons such as LevelController.Instance and
 * StaticHelper are looked up at each use, so they are read after the latest Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameplayTests
{
	/// <summary>
	/// Path prefix of objects inside the level that Play(1) loads; every test that uses it starts
	/// with Play(1).
	/// </summary>
	const string L2 = "Runner/LevelController/Level 2(Clone)/";
	/// <summary>
	/// A property rather than a field, so each use reads the instance made by the latest
	/// GameHost.Start.
	/// </summary>
	static LevelController LC => LevelController.Instance;

	/// <summary>
	/// Checks the condition before each step, so a condition that already holds costs no time.
	/// Otherwise it runs 0.1 s steps until it holds, failing after max simulated seconds (about 300
	/// steps for the default 30).
	/// </summary>
	static void Until(Func<bool> done, float max = 30f)
	{
		for (float t = 0; !done(); t += 0.1f)
		{
			Assert.True(t < max, "timed out");
			GameHost.Run(0.1f);
		}
	}

	// Starts the game, presses Start and skips to the normal level of that index (0-based), the camera settled.
	static void Play(int level = 0, string save = null)
	{
		// A null save argument is passed straight to GameHost.Start.
		GameHost.Start(save);
		GameHost.Run(2f);
		GameHost.Click("Runner/Canvas/MainMenu/Buttons/Start");
		// Each skip comes after a 0.1 s step, so level 2 (index 2) is reached by run, skip, run,
		// skip.
		for (int i = 0; i < level; i++)
		{
			GameHost.Run(0.1f);
			LC.SkipLevel();
		}
		GameHost.Run(1.1f);
	}

	/// <summary>
	/// Throws if the object or component is missing, which makes a wrong path fail the test at
	/// once.
	/// </summary>
	static T Get<T>(string path) => GameHost.Find(path).GetComponent<T>();
	/// <summary>
	/// Reads the label of a HUD counter spawned under Runner/CountInfos, for example "Shots" or
	/// "Needed".
	/// </summary>
	static string Text(string counter) => Get<Text>("Runner/CountInfos/" + counter + "(Clone)/Text").text;
	/// <summary>
	/// Reads a private instance field; a misspelt name makes GetField return null and the call
	/// throw.
	/// </summary>
	static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	/// <summary>
	/// Counts the current level's private set of balls, which the win and fail checks below compare
	/// with zero.
	/// </summary>
	static int LevelBalls() => ((HashSet<Ball>)Field(LC.currentLevel, "balls")).Count;
	// The balls dropped by the level's BallSpawners (root objects), left to right.
	static Ball[] Dropped() => Object.FindObjectsOfType<Ball>().Where(b => b.transform.parent == null).OrderBy(b => b.transform.position.x).ToArray();

	/// <summary>
	/// Presses at the object's screen point, moves by drag pixels in the same frame, holds for held
	/// seconds, then releases at the moved point.
	/// </summary>
	static void Touch(string path, Vector2 drag, float held = 0.3f)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(GameHost.Find(path).transform.position);
		GameHost.Touch("down", s.x, s.y);
		GameHost.Touch("held", s.x + drag.x, s.y + drag.y);
		GameHost.Run(held);
		GameHost.Touch("up", s.x + drag.x, s.y + drag.y);
	}

	[Fact]
	public void CannonFillsTheBucketAndTheLevelIsWonOnceNoBallFlies()
	{
		Play();
		Cannon cannon = LC.currentLevel.GetCannons()[0];
		Bucket bucket = (Bucket)LC.currentLevel.GetBuckets()[0];
		// The Shots counter mirrors the cannon's remaining ball count.
		Assert.Equal(cannon.balls.ToString(), Text("Shots"));
		// Needed is 6 minus the balls already in the bucket, so a bucket already holding 2 shows
		// "4".
		Assert.Equal((6 - bucket.balls.Count).ToString(), Text("Needed"));
		Until(() => bucket.IsFilled());
		// A filled bucket alone does not win the level: balls still tracked by the level keep it
		// open.
		Assert.True(LevelBalls() > 0 && !LC.currentLevelCompleted, "balls still flying");
		// A ball that only passes the liquid height falls on (nothing here lets one settle there).
		Until(() => Object.FindObjectsOfType<Ball>().Any(b => b.transform.position.y < 0));
		Until(() => LC.currentLevelCompleted);
		Until(() => LevelBalls() == 0);
		Assert.Equal("0", Text("Needed"));
		// Once won, the liquid mesh sits exactly at the bucket's liquidLevel height.
		Assert.Equal(bucket.liquidLevel, bucket.liquidRenderer.transform.localPosition.y);
		// Winning the first level (index 0) saves the next index, 1.
		Assert.Equal(1, PersistentData.LoadJsonData<LevelController.Data>("LEVEL_DATA").levelIndex);
	}

	[Fact]
	public void TouchOnTheCannonFiresItAndTouchElsewhereDoesNothing()
	{
		Play();
		Cannon cannon = LC.currentLevel.GetCannons()[0];
		// Disabling the cannon stops its own firing, so any shot below comes from touch input
		// alone.
		cannon.enabled = false;
		GameHost.Run(1f);
		int balls = cannon.balls;
		// A touch at (100, 100) is assumed to miss the cannon, so it must neither fire nor set the
		// shoot flag.
		GameHost.Touch("down", 100, 100);
		GameHost.Touch("up", 100, 100);
		Assert.Equal(balls, cannon.balls);
		Assert.False(GameInput.Instance.cannonsSetToShoot);
		Vector3 s = Camera.main.WorldToScreenPoint(cannon.transform.position);
		GameHost.Touch("down", s.x, s.y);
		// Pressing on the cannon fires one ball at once, before any Run.
		Assert.Equal(balls - 1, cannon.balls);
		Assert.True(GameInput.Instance.cannonsSetToShoot);
		GameHost.Touch("up", s.x, s.y);
		Assert.False(GameInput.Instance.cannonsSetToShoot);
	}

	// A shot comes once the time since the last one reaches 1 / lerp(min, max, idle / ramp seconds).
	[Theory]
	[InlineData(1, 16, 5, 0.44f, false)]
	[InlineData(2, 2, 5, 0.5f, true)]
	public void FireRateRampsWithTheTimeSinceTheLastShot(float min, float max, float ramp, float interval, bool unlimited)
	{
		// Worked example for the first row: lerp(1, 16, i / 5) = 1 + 3i shots per second, so a
		// shot comes when i(1 + 3i) = 1. That gives i = 0.434 s, or 0.44 s once frame steps are
		// counted. In the second row, min = max = 2 gives a flat 0.5 s.
		Play();
		Cannon cannon = LC.currentLevel.GetCannons()[0];
		cannon.shotsPerSecond = min;
		cannon.shotsPerSecondMax = max;
		cannon.speedIncreaseSeconds = ramp;
		cannon.unlimitedBalls = unlimited;
		cannon.balls = 50;
		var shots = new List<float>();
		cannon.OnShoot += () => shots.Add(Time.time);
		GameHost.Run(3f);
		// Every gap between shots must lie within 0.03 s of the expected interval.
		for (int i = 1; i < shots.Count; i++) Assert.InRange(shots[i] - shots[i - 1], interval - 0.03f, interval + 0.03f);
		// With unlimitedBalls the count stays at 50; otherwise each shot costs one ball.
		Assert.Equal(unlimited ? 50 : 50 - shots.Count, cannon.balls);
	}

	[Fact]
	public void ObstaclesActOnTheBallsDroppedOnThem()
	{
		Play(1);
		// Space makes the level's spawners drop their balls; seven are dropped at once.
		GameHost.Key("Space");
		Assert.Equal(7, Dropped().Length);
		GameHost.Run(1.5f);
		// Left to right: jump pad, portal (now above the bucket), fan, boost, Z locker, Z unlocker; the killer's is gone.
		Ball[] b = Dropped();
		Assert.Equal(6, b.Length);
		// The jump pad's ball has z velocity 15, compared to three decimal places.
		Assert.Equal(15, b[0].rb.velocity.z, 3);
		Assert.True(Mathf.Abs(b[1].transform.position.x) < 1 && b[1].transform.position.y > 125);
		// The fan's ball is compared with the Z locker's ball, which falls without a fan.
		Assert.True(b[2].rb.velocity.y > b[4].rb.velocity.y + 1, "fan slows the fall");
		Assert.True(b[3].rb.velocity.x > 5);
		Assert.Equal(RigidbodyConstraints.FreezePositionZ, b[4].rb.constraints);
		Assert.False(b[5].rb.useGravity);
		// The ball sent through the portal is the one that must end up in the bucket.
		Until(() => LC.currentLevel.GetBuckets()[0].balls.Contains(b[1]));
	}

	[Fact]
	public void PortalSendsABallBackOnlyAfterItsMinimumTime()
	{
		Play(1);
		Transform a = GameHost.Find(L2 + "Portal").transform, b = GameHost.Find(L2 + "Portal Out").transform;
		// Gravity is off so the ball stays wherever put places it.
		Ball ball = Object.Instantiate(StaticHelper.gameController.ballPrefab).GetComponent<Ball>();
		ball.rb.useGravity = false;
		// Sets both the transform and the rigidbody position, then steps 0.05 s so the portal sees
		// the new place.
		Action<Vector3> put = p => { ball.transform.position = p; ball.rb.position = p; GameHost.Run(0.05f); };
		put(a.position);
		// Entering the entry portal moves the ball to the exit.
		Assert.Equal(b.position, ball.transform.position);
		put(Vector3.zero);
		// About 0.1 s after the first teleport, entering the exit leaves the ball there.
		put(b.position);
		Assert.Equal(b.position, ball.transform.position);
		// By the next entry, about 0.35 s have passed since the teleport, which is past the
		// portal's minimum time.
		GameHost.Run(0.2f);
		put(Vector3.zero);
		put(b.position);
		// The moves to zero between puts make each arrival at a portal a fresh entry.
		Assert.Equal(a.position, ball.transform.position);
	}

	[Fact]
	public void ControllablesFollowTheFinger()
	{
		Play(1);
		Touch(L2 + "Paddle", new Vector2(0, 100));
		// An upward drag of 100 px turns the paddle's target to 90 degrees about z; precision 0
		// allows up to 0.5 degrees of error.
		Assert.Equal(90, GameHost.Find(L2 + "Paddle/Target").transform.eulerAngles.z, 0);
		Assert.Equal(new Vector2(0, 100), GameInput.Instance.lastRotateDelta);
		Touch(L2 + "Flipper", new Vector2(0, 100));
		Assert.Equal(90, GameHost.Find(L2 + "Flipper/Target").transform.eulerAngles.z, 0);
		Touch(L2 + "Slider", new Vector2(20, 10));
		Transform slider = GameHost.Find(L2 + "Slider").transform, target = GameHost.Find(L2 + "Slider/Target").transform;
		// A drag of (20, 10) moves the slider's target to the right only: x grows by more than 1
		// and y is unchanged.
		Assert.True(target.position.x > slider.position.x + 1 && target.position.y == slider.position.y);
		Touch(L2 + "Arc", new Vector2(0, 100));
		Transform arc = GameHost.Find(L2 + "Arc").transform;
		// The arc keeps its target 4 units from its centre, to three decimals.
		Assert.Equal(4, Vector3.Distance(arc.position, GameHost.Find(L2 + "Arc/Target").transform.position), 3);
		Touch(L2 + "Arc", new Vector2(-100, 0));
		Vector3 left = GameHost.Find(L2 + "Arc/Target").transform.position;
		Touch(L2 + "Arc", new Vector2(100, 0));
		// Opposite horizontal drags must leave the target at points more than 1 unit apart.
		Assert.True(Vector3.Distance(left, GameHost.Find(L2 + "Arc/Target").transform.position) > 1, "left and right drags meet");
		Assert.Null(GameHost.Find(L2 + "Paddle/rotateIcon"));
	}

	[Fact]
	public void MonsterBucketExplodesWhenItsLastBallFillsIt()
	{
		Play(1);
		// Level 2 is won with no input at all.
		Until(() => LC.currentLevelCompleted);
		Assert.True(LC.currentLevel.GetBuckets()[0].IsFilled());
		// Find with no path prefix looks for the visual by its own name.
		Assert.NotNull(GameHost.Find("MonsterBucket Visual"));
		Assert.NotNull(GameHost.Find("Runner/CountInfos/Monster(Clone)/Checkmark"));
	}

	[Fact]
	public void BossTargetComesFromItsMultiplierItsKeyFliesToTheCountAndFlyingBallsDoNotBlockTheWin()
	{
		GameHost.Start();
		GameHost.Run(2f);
		// Both values are set to 3 before Start is pressed, so the level that loads is a
		// challenge.
		LC.data.levelIndex = LC.data.levelsWithoutChallenge = 3;
		GameHost.Click("Runner/Canvas/MainMenu/Buttons/Start");
		Assert.True(LC.currentLevel.IsChallenge());
		BucketBase boss = LC.currentLevel.GetBuckets()[0];
		float multiplier = StaticHelper.challengeController.GetBossForChallenge().ballMultiplier;
		GameHost.Run(0.2f);
		// The boss needs CalculateBallsForMultiplier(6, multiplier) balls, checked after 0.2 s of
		// play.
		Assert.Equal(ChallengeBucket.CalculateBallsForMultiplier(6, multiplier), boss.requiredBalls);
		Assert.Equal(multiplier + "x", Get<Text>("Runner/LevelController/Boss 1(Clone)/Bucket/HUD/Info/Multiplier").text);
		Until(() => StaticHelper.keyController.data.keys == 1);
		// Once the key is counted, the key object is gone from the boss level.
		Assert.Null(GameHost.Find("Runner/LevelController/Boss 1(Clone)/Key"));
		Until(() => LC.currentLevelCompleted);
		// The level is won while the level still tracks balls, so balls in flight do not hold back
		// a boss win.
		Assert.True(boss.IsFilled() && LevelBalls() > 0);
		// The filled look goes on the bucket, not on its kill particles.
		Assert.NotSame(boss.GetComponent<MeshRenderer>().sharedMaterial, ((ChallengeBucket)boss).ballKillParticles.GetComponent<MeshRenderer>().sharedMaterial);
	}

	[Theory]
	[InlineData(5, 1, 6)]
	[InlineData(5, 10, 20)]
	[InlineData(5, 0, 0)]
	public void BossBallsForMultiplier(int balls, float multiplier, int expected)
	{
		// Each row fixes one point of the function: 5 balls give 6 at ×1, 20 at ×10 and 0 at ×0.
		Assert.Equal(expected, ChallengeBucket.CalculateBallsForMultiplier(balls, multiplier));
	}

	// Ids by level index: tutorial ids, then starting ids, then unplayed ones in order, then random
	// ones not recently played; never a disabled one.
	[Theory]
	[InlineData("2", "1", "", 0, "", "", 2)]
	[InlineData("2", "1", "", 1, "2", "", 1)]
	[InlineData("2", "1", "", 2, "2,1", "", 0)]
	[InlineData("2", "1", "0", 2, "2,1", "", 1)]
	[InlineData("", "0", "0", 0, "", "1", 2)]
	public void LevelPicking(string tutorial, string starting, string disabled, int index, string played, string recent, int expected)
	{
		// Worked rows: at index 0 the tutorial id 2 is picked. At index 1, with 2 played, the
		// starting id 1 is picked. At index 2, with 2 and 1 played, the next unplayed id, 0, is
		// picked. The later rows add disabled and recent ids.
		Play();
		Func<string, int[]> ids = s => s.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
		// Writes the private id arrays; each string is split on commas, so "" gives an empty
		// array.
		foreach (var (field, value) in new[] { ("tutorialLevelIds", tutorial), ("startingLevelIds", starting), ("disabledLevelIds", disabled) })
			typeof(LevelController).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(LC, ids(value));
		LC.data.levelIndex = index;
		LC.data.playedLevels = ids(played).ToList();
		LC.data.recentLevels = ids(recent).ToList();
		// Ten calls must all agree, so the pick must stay fixed even where a random choice is
		// involved.
		for (int i = 0; i < 10; i++) Assert.Equal(expected, LC.GetNormalLevelId());
	}

	[Fact]
	public void LevelFailsOnlyOnceItsLastBallIsDown()
	{
		Play(2);
		Until(() => !LC.currentLevel.GetCannons()[0].HasBalls());
		// With the cannon empty but balls still tracked, the level has not failed yet.
		Assert.True(LevelBalls() > 0 && !LC.currentLevelFailed);
		Until(() => LC.currentLevelFailed);
		Assert.False(LC.currentLevelCompleted || LC.currentLevel.AreAllBucketsFilled());
		// Waits until the game-over screen is interactable, which happens only after the fail.
		Until(() => UIDirector.instance.gameOver.IsInteractable());
	}

	[Fact]
	public void RestartSkipAndGiveUp()
	{
		Play(2);
		int tries = LC.currentLevelTries;
		// Restart counts one more try and reloads the same level, Level 3.
		StaticHelper.gameController.Restart();
		Assert.Equal(tries + 1, LC.currentLevelTries);
		Assert.Equal("Level 3(Clone)", LC.currentLevel.name);
		LC.SkipLevel();
		// Skipping from that level leads to a challenge, marks it skipped and sets the index to 3.
		Assert.True(LC.currentLevel.IsChallenge() && LC.currentLevelSkipped);
		Assert.Equal(3, LC.data.levelIndex);
		LC.GiveUpChallengeLevel();
		Assert.False(LC.currentLevel.IsChallenge());
		// Giving up the challenge loads a normal level and sets levelsWithoutChallenge back to 0.
		Assert.Equal(0, LC.data.levelsWithoutChallenge);
	}

	[Fact]
	public void CoinsAreAddedRemovedAndSaved()
	{
		// A fresh temporary save path, so no other test's saved coins affect this one.
		string save = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "obtator-" + Guid.NewGuid().ToString("N"));
		Play(0, save);
		StaticHelper.gameController.AddCoins(50);
		StaticHelper.gameController.RemoveCoins(20);
		// 50 added minus 20 removed; the 1.5 s run gives the header time to show 30.
		GameHost.Run(1.5f);
		Assert.Equal("30", Get<Text>("Runner/Canvas/HeaderCoins/Value").text);
		// Starting again with the same save path must load the 30 coins.
		Play(0, save);
		Assert.Equal(30, StaticHelper.gameController.data.coins);
	}

	// A level without a spawned key counts it as found; the cooldown is 10..19, or 0 at the first-key levels.
	[Theory]
	[InlineData(3, 0, 0)]
	[InlineData(4, 10, 19)]
	public void HiddenKeyIsCountedWithItsCooldown(int levelIndex, int min, int max)
	{
		Play();
		LC.data.levelIndex = levelIndex;
		LC.data.currentLevelId = 1;
		// Reloads level id 1 at the chosen index; that level spawns no key, so its key counts as
		// found.
		LC.StartLevel();
		GameHost.Run(1.1f);
		KeyController.Data keys = PersistentData.LoadJsonData<KeyController.Data>("KEYCONTROLLER_DATA_KEY");
		Assert.Equal(1, keys.keys);
		Assert.InRange(keys.keyCooldown, min, max);
		// Loading the level again leaves no handler of the destroyed level's key behind.
		Func<int> handlers = () => ((Delegate)typeof(LevelController).GetField("OnLevelLoaded", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(LC)).GetInvocationList().Length;
		int before = handlers();
		LC.StartLevel();
		GameHost.Run(0.1f);
		Assert.Equal(before, handlers());
		Assert.Equal("You found your first key!", Get<Text>("Runner/Canvas/Label/Title").text);
	}

	[Fact]
	public void DecorAndDebugHelpersRun()
	{
		Play(1);
		const string D = L2 + "Decor/";
		Assert.Null(GameHost.Find(D + "Husk"));
		Assert.NotNull(GameHost.Find(D + "Holder"));
		Assert.NotEqual(0, GameHost.Find(D + "Spinner").transform.eulerAngles.z);
		// Expected local scales of child parts; the precision of 4 allows rounding at the fifth
		// decimal.
		Assert.Equal(0.05f, GameHost.Find(D + "Line/Center/Left").transform.localScale.x, 4);
		Assert.Equal(0.018f, GameHost.Find(D + "Box/Tip").transform.localScale.y, 4);
		Assert.Equal(0.5f, GameHost.Find(D + "Squash/Label").transform.localScale.x, 4);
		var squash = GameHost.Find(D + "Squash");
		// Sets the compensator's private axis to Z, so scaling the parent's z by 4 should give the
		// label z 1/4 = 0.25.
		squash.GetComponent<ScaleCompensator>().GetType().GetField("axis", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(squash.GetComponent<ScaleCompensator>(), ScaleCompensator.Axis.Z);
		squash.transform.localScale = new Vector3(1, 1, 4);
		GameHost.Run(0.1f);
		Assert.Equal(0.25f, GameHost.Find(D + "Squash/Label").transform.localScale.z, 4);
		Assert.Equal(new Vector2(3, 1), Get<MeshRenderer>(D + "Tiles").sharedMaterial.mainTextureScale);
		Assert.NotNull(Get<MeshRenderer>(D + "Skin").material.mainTexture);
		// The markers lie on the path of the cannon's next shot, spacing (0.5 s) apart.
		Cannon cannon = LC.currentLevel.GetCannons()[0];
		Transform preview = GameHost.Find(L2 + "Trajectory").transform;
		preview.position = cannon.aimTransform.position;
		// The L key builds the trajectory preview: three markers under the preview object.
		GameHost.Key("L");
		Assert.Equal(3, preview.childCount);
		Ball shot = null;
		float shotTime = 0;
		// Records only the first shot: the last Ball under Runner/Balls at that moment, and the
		// time it was fired.
		cannon.OnShoot += () => { if (!shot) { shot = GameHost.Find("Runner/Balls").transform.GetComponentsInChildren<Ball>().Last(); shotTime = Time.time; } };
		cannon.balls = 5;
		// A last shot far in the past lets the cannon fire almost at once; the loop waits at most
		// 300 frames at 60 fps.
		cannon.lastShotTime = -10;
		for (int frame = 0; !shot || Time.time - shotTime < 0.999f; frame++)
		{
			Assert.True(frame < 300, "no shot");
			GameHost.Run(1 / 60f);
		}
		// Child 2 is compared after just under 1 s, two 0.5 s spacings. Only x and y count, and
		// precision 0 means the distance must round to 0, so it must be under 0.5.
		Assert.Equal(0, Vector3.Distance((Vector2)preview.GetChild(2).position, (Vector2)shot.transform.position), 0);
	}
}
