// Stand-in for Unity's AudioMixer (UnityEngine.Audio): a mixer asset that the game holds; no sound is mixed.
namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
	}
}
