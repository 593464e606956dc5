// Stand-in for Unity's AnimationCurve (UnityEngine): the game names the type only (the curve its own integration
// helper takes), so it holds no keys.
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationCurve
	{
	}
}
