// Stand-in for Unity's AudioMixer (UnityEngine.Audio): a mixer asset whose exposed parameters keep the values set
// on them; no sound is mixed.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		// Replaced, never changed in place, so a copied mixer keeps its own values.
		private Dictionary<string, float> m_Parameters = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			Dictionary<string, float> copy = new Dictionary<string, float>(this.m_Parameters);
			copy[name] = value;
			this.m_Parameters = copy;
			return true;
		}

		/// <summary>The value last set for the parameter; false when it was never set.</summary>
		public bool GetFloat(string name, out float value)
		{
			return this.m_Parameters.TryGetValue(name, out value);
		}
	}
}
