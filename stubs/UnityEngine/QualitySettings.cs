// Stand-in for Unity's QualitySettings (UnityEngine): the chosen quality level among the project's levels (Unity's six
// default ones, starting at "Medium" as on a phone). Nothing is drawn, so the level changes nothing else.
namespace UnityEngine
{
	public static class QualitySettings
	{
		private static readonly string[] s_Names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		private const int DefaultLevel = 2;
		private static int s_Level = DefaultLevel;

		public static int GetQualityLevel()
		{
			return s_Level;
		}

		public static void SetQualityLevel(int index)
		{
			if (index < 0 || index >= s_Names.Length)
			{
				return;
			}
			s_Level = index;
		}

		internal static void Reset()
		{
			s_Level = DefaultLevel;
		}
	}
}
