// Stand-in for Unity's Gradient, GradientColorKey, GradientAlphaKey and GradientMode (UnityEngine): colour and alpha keys
// over time 0..1, evaluated by blending between neighbouring keys (or holding them in Fixed mode).
using System;

namespace UnityEngine
{
	public enum GradientMode
	{
		Blend = 0,
		Fixed = 1
	}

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
	public class Gradient : IEquatable<Gradient>
	{
		GradientColorKey[] m_ColorKeys;
		GradientAlphaKey[] m_AlphaKeys;

		public GradientMode mode;

		// A new gradient is white and opaque from start to end.
		public Gradient()
		{
			m_ColorKeys = new[] { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
			m_AlphaKeys = new[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
		}

		public GradientColorKey[] colorKeys
		{
			get { return (GradientColorKey[])m_ColorKeys.Clone(); }
			set { m_ColorKeys = SortColor(value); }
		}

		public GradientAlphaKey[] alphaKeys
		{
			get { return (GradientAlphaKey[])m_AlphaKeys.Clone(); }
			set { m_AlphaKeys = SortAlpha(value); }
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
					if (mode == GradientMode.Fixed) return k[i].color;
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
					if (mode == GradientMode.Fixed) return k[i].alpha;
					float span = k[i].time - k[i - 1].time;
					float f = span > 0f ? (t - k[i - 1].time) / span : 1f;
					return k[i - 1].alpha + (k[i].alpha - k[i - 1].alpha) * f;
				}
			}
			return k[k.Length - 1].alpha;
		}

		public bool Equals(Gradient other)
		{
			if (ReferenceEquals(other, null)) return false;
			if (ReferenceEquals(this, other)) return true;
			if (mode != other.mode || m_ColorKeys.Length != other.m_ColorKeys.Length || m_AlphaKeys.Length != other.m_AlphaKeys.Length) return false;
			for (int i = 0; i < m_ColorKeys.Length; i++)
				if (!m_ColorKeys[i].color.Equals(other.m_ColorKeys[i].color) || m_ColorKeys[i].time != other.m_ColorKeys[i].time) return false;
			for (int i = 0; i < m_AlphaKeys.Length; i++)
				if (m_AlphaKeys[i].alpha != other.m_AlphaKeys[i].alpha || m_AlphaKeys[i].time != other.m_AlphaKeys[i].time) return false;
			return true;
		}
		public override bool Equals(object o) { return Equals(o as Gradient); }
		public override int GetHashCode() { return m_ColorKeys.Length ^ (m_AlphaKeys.Length << 8) ^ ((int)mode << 16); }
	}
}
