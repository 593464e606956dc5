// Stand-in for Unity's VideoPlayer (UnityEngine.Video): the game names the namespace only, so the player is a
// component that holds nothing and plays nothing.
namespace UnityEngine.Video
{
	public sealed class VideoPlayer : Behaviour
	{
	}
}
