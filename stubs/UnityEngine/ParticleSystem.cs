// Stand-in for Unity's ParticleSystem and ParticleSystemStopBehavior (UnityEngine): keeps the playing and emitting
// state and a count of the particles emitted and not yet cleared; nothing is simulated or drawn. Play, Stop and
// Clear reach the particle systems on child objects too unless told otherwise, as in Unity.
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
		[SerializeField] private bool m_IsEmitting;
		[SerializeField] private int m_ParticleCount;

		public bool isPlaying
		{
			get { return this.m_IsPlaying; }
		}

		public bool isEmitting
		{
			get { return this.m_IsEmitting; }
		}

		/// <summary>Particles emitted since the last clear.</summary>
		public int particleCount
		{
			get { return this.m_ParticleCount; }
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
				ps.m_IsEmitting = true;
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
				ps.m_IsEmitting = false;
				if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear)
				{
					ps.m_ParticleCount = 0;
				}
			}
		}

		public void Clear(bool withChildren)
		{
			foreach (ParticleSystem ps in this.Systems(withChildren))
			{
				ps.m_ParticleCount = 0;
			}
		}

		/// <summary>Emits the particles at once, whether or not the system is playing.</summary>
		public void Emit(int count)
		{
			if (count > 0)
			{
				this.m_ParticleCount += count;
			}
		}

		private ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? this.GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
		}
	}
}
