// Stand-in for Unity's AudioClip and AudioSource (UnityEngine): a clip has a name and a length; a source plays
// nothing but writes "Audio: <clip name>" through Debug.Log each time it starts a clip, so a run shows its sounds.
// A played clip counts as playing for its length (or until stopped) on the unscaled clock.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		[SerializeField] private int m_Samples;
		[SerializeField] private int m_Frequency = 44100;

		private AudioClip()
		{
		}

		/// <summary>A silent clip of the given number of samples at the frequency.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.m_Samples = Mathf.Max(0, lengthSamples);
			clip.m_Frequency = Mathf.Max(1, frequency);
			return clip;
		}

		/// <summary>The length in seconds.</summary>
		public float length
		{
			get { return this.m_Samples / (float)this.m_Frequency; }
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;

		// When the current clip started, on Time.realtimeSinceStartup, and how long it lasts (0 when stopped).
		[SerializeField] private float m_PlayStart;
		[SerializeField] private float m_PlayLength;

		public bool isPlaying
		{
			get
			{
				if (this.m_PlayLength <= 0f)
				{
					return false;
				}
				if (this.loop)
				{
					return true;
				}
				return Time.realtimeSinceStartup - this.m_PlayStart < this.m_PlayLength;
			}
		}

		public void Play()
		{
			if (!this.CanPlay())
			{
				return;
			}
			if (this.clip == null)
			{
				return;
			}
			Debug.Log("Audio: " + this.clip.name);
			this.m_PlayStart = Time.realtimeSinceStartup;
			this.m_PlayLength = Mathf.Max(this.clip.length / Mathf.Max(Mathf.Abs(this.pitch), 0.01f), 1e-4f);
		}

		public void Stop()
		{
			this.m_PlayLength = 0f;
		}

		/// <summary>Plays the clip once beside the current one (the volume scales this shot).</summary>
		public void PlayOneShot(AudioClip clip)
		{
			this.PlayOneShot(clip, 1f);
		}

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

		/// <summary>Plays the clip once at the point through a temporary source, removed when the clip has ended.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			PlayClipAtPoint(clip, position, 1f);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null)
			{
				return;
			}
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Object.Destroy(go, clip.length * Mathf.Max(Time.timeScale, 0.01f));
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
