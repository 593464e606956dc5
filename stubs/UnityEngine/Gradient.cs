// Stand-in for Unity's Gradient, GradientColorKey and GradientAlphaKey (UnityEngine): colour and alpha keys over time
// 0..1, evaluated by blending between neighbouring keys.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time) { this.color = col; this.time = time; }
	}

	[Serializable]
	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	[Serializable]
	public class Gradient
	{
		GradientColorKey[] m_ColorKeys;
		GradientAlphaKey[] m_AlphaKeys;

		// A new gradient is white and opaque from start to end.
		public Gradient()
		{
			m_ColorKeys = new[] { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
			m_AlphaKeys = new[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
		}

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			m_ColorKeys = SortColor(colorKeys);
			m_AlphaKeys = SortAlpha(alphaKeys);
		}

		static GradientColorKey[] SortColor(GradientColorKey[] keys)
		{
			GradientColorKey[] copy = keys == null ? new GradientColorKey[0] : (GradientColorKey[])keys.Clone();
			Array.Sort(copy, (p, q) => p.time.CompareTo(q.time));
			return copy;
		}

		static GradientAlphaKey[] SortAlpha(GradientAlphaKey[] keys)
		{
			GradientAlphaKey[] copy = keys == null ? new GradientAlphaKey[0] : (GradientAlphaKey[])keys.Clone();
			Array.Sort(copy, (p, q) => p.time.CompareTo(q.time));
			return copy;
		}

		/// <summary>
		/// Keys are always blended here, while Unity's Gradient also has a mode property whose
		/// Fixed setting does not blend between keys.
		/// </summary>
		public Color Evaluate(float time)
		{
			Color c = EvaluateColor(time);
			c.a = EvaluateAlpha(time);
			return c;
		}

		Color EvaluateColor(float t)
		{
			GradientColorKey[] k = m_ColorKeys;
			if (k.Length == 0) return Color.white;
			if (t <= k[0].time) return k[0].color;
			for (int i = 1; i < k.Length; i++)
			{
				if (t <= k[i].time)
				{
					float span = k[i].time - k[i - 1].time;
					float f = span > 0f ? (t - k[i - 1].time) / span : 1f;
					return Color.LerpUnclamped(k[i - 1].color, k[i].color, f);
				}
			}
			return k[k.Length - 1].color;
		}

		float EvaluateAlpha(float t)
		{
			GradientAlphaKey[] k = m_AlphaKeys;
			if (k.Length == 0) return 1f;
			if (t <= k[0].time) return k[0].alpha;
			for (int i = 1; i < k.Length; i++)
			{
				if (t <= k[i].time)
				{
					float span = k[i].time - k[i - 1].time;
					float f = span > 0f ? (t - k[i - 1].time) / span : 1f;
					return k[i - 1].alpha + (k[i].alpha - k[i - 1].alpha) * f;
				}
			}
			return k[k.Length - 1].alpha;
		}
	}
}
