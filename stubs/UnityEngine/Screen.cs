// Stand-in for Unity's Screen (UnityEngine): the size of the (never drawn) screen, a 1080 x 1920 portrait phone.
namespace UnityEngine
{
	public static class Screen
	{
		public const int DefaultWidth = 1080;
		public const int DefaultHeight = 1920;

		public static int width { get; internal set; } = DefaultWidth;

		public static int height { get; internal set; } = DefaultHeight;

		internal static void Reset()
		{
			width = DefaultWidth;
			height = DefaultHeight;
		}
	}
}
