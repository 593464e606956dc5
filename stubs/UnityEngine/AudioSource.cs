// Stand-in for Unity's AudioClip and AudioSource (UnityEngine): a clip has a name; a source plays nothing but writes
// "Audio: <clip name>" through Debug.Log each time it starts a clip, so a run shows its sounds.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		private AudioClip()
		{
		}

		/// <summary>A silent clip of that name (nothing reads its length, so it is not kept).</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
			{
				Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
				return;
			}
			if (!this.CanPlay())
			{
				return;
			}
			Debug.Log("Audio: " + clip.name);
		}

		private bool CanPlay()
		{
			if (!this.isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return false;
			}
			return true;
		}
	}
}
