// Stand-in for Unity's Gizmos (UnityEngine): the editor's debug drawing. Off the editor nothing is drawn, so the
// draw calls do nothing; the colour is kept.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
