/// <summary>
/// Star and level facts of the current level for the headers, read from the LevelController.
/// </summary>
public static class GlobalParameters
{
	/// <summary>
	/// A level gives at most three stars.
	/// </summary>
	private const int MAX_STARS = 3;

	/// <summary>
	/// Keys a challenge asks for, when a challenge sets its own count.
	/// </summary>
	public class ChallengeMetaData
	{
		public int keys;
	}

	/// <summary>
	/// No challenge of this game sets its own key count, so this stays unset and KeysHeader counts
	/// the keys of the loaded level instead.
	/// </summary>
	public static ChallengeMetaData ChallengeMeta;

	public static int GetMaxTotalStars()
	{
		return MAX_STARS;
	}

	/// <summary>
	/// Stars reached in the current level (0 before the first level). Every star type reads the
	/// same level total.
	/// </summary>
	public static float GetCurrentStarsProgress(int starType)
	{
		LevelController lc = StaticHelper.levelController;
		if (lc == null || lc.currentLevel == null)
		{
			return 0f;
		}
		return lc.GetStarsInCurrentLevel();
	}

	/// <summary>
	/// One entry per star: true for each whole star reached.
	/// </summary>
	public static bool[] CurrStarsCollected
	{
		get
		{
			int reached = (int)GetCurrentStarsProgress(0);
			bool[] collected = new bool[MAX_STARS];
			for (int i = 0; i < MAX_STARS; i++)
			{
				collected[i] = i < reached;
			}
			return collected;
		}
	}

	public static bool HasAllStars()
	{
		return GetCurrentStarsProgress(0) >= MAX_STARS;
	}

	/// <summary>
	/// Index of the star being filled now, 0 to 2.
	/// </summary>
	public static int pActualStarType
	{
		get
		{
			return System.Math.Min(MAX_STARS - 1, (int)GetCurrentStarsProgress(0));
		}
	}

	public static bool IsLastLevel()
	{
		LevelController lc = StaticHelper.levelController;
		return lc.data.levelIndex == lc.levelsData.levels.Length - 1;
	}

	public static bool IsFreeplayLevel()
	{
		LevelController lc = StaticHelper.levelController;
		return lc.data.levelIndex >= lc.levelsData.levels.Length;
	}
}
