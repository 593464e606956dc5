// Stand-in for Unity's UnityEngine.Rendering namespace: the game names the namespace only; ShadowCastingMode is the
// one type it holds here (how a renderer casts shadows), kept as the values Unity gives it.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1,
		TwoSided = 2,
		ShadowsOnly = 3
	}
}
