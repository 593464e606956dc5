using UnityEngine;

/// <summary>
/// A sound asset: one of its clips is played once each time the game event happens, unless the
/// player turned sound off.
/// </summary>
[CreateAssetMenu]
public class SoundEffect : ScriptableObject
{
	public AudioClip[] clips;
	[Range(0f, 1f)] public float volume = 1f;

	private static AudioSource source;

	public void Play()
	{
		if (!PersistentData.LoadSoundState() || clips == null || clips.Length == 0) return;
		if (source == null) source = new GameObject("SoundEffects").AddComponent<AudioSource>();
		source.PlayOneShot(clips[Random.Range(0, clips.Length)], volume);
	}
}
