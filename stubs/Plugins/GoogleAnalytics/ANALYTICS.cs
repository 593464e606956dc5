// Stand-in for the analytics name constants that go with the Google Analytics plug-in (ANALYTICS): event categories
// (ANALYTICS.EVENT) and the challenge actions (ANALYTICS.CHALLENGE) that the game logs.
public static class ANALYTICS
{
	public static class EVENT
	{
		public const string DESIGN = "design";
	}

	public static class CHALLENGE
	{
		public const string UNLOCKED = "challenge_unlocked";
	}
}
