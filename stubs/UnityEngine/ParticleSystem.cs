// Stand-in for Unity's ParticleSystem and ParticleSystemStopBehavior (UnityEngine): keeps the playing state; no particle
// is counted, simulated or drawn. Play and Stop reach the particle systems on child objects too unless told otherwise,
// as in Unity.
namespace UnityEngine
{
	public enum ParticleSystemStopBehavior
	{
		StopEmittingAndClear = 0,
		StopEmitting = 1
	}

	public sealed class ParticleSystem : Component
	{
		[SerializeField] private bool m_IsPlaying;

		public bool isPlaying
		{
			get { return this.m_IsPlaying; }
		}

		public void Play()
		{
			this.Play(true);
		}

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in this.Systems(withChildren))
			{
				ps.m_IsPlaying = true;
			}
		}

		public void Stop()
		{
			this.Stop(true, ParticleSystemStopBehavior.StopEmitting);
		}

		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			foreach (ParticleSystem ps in this.Systems(withChildren))
			{
				ps.m_IsPlaying = false;
			}
		}

		public void Clear(bool withChildren)
		{
		}

		/// <summary>Emits the particles at once, whether or not the system is playing (none are counted).</summary>
		public void Emit(int count)
		{
		}

		private ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? this.GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
		}
	}
}
