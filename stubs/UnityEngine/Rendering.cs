// Stand-in for Unity's UnityEngine.Rendering namespace: the game names the namespace only; ShadowCastingMode is the
// one type it holds here (how a renderer casts shadows), with none of its values, as the game names none.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
	}
}
