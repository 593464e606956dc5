// Stand-in for DOTween's easing equations (DG.Tweening): maps a linear progress 0..1 to an eased one for every Ease.
using System;

namespace DG.Tweening
{
	internal static class EaseCurves
	{
		internal const float DefaultOvershoot = 1.70158f;
		internal const float DefaultElasticPeriod = 0.3f;
		const float HalfPi = (float)(Math.PI / 2.0);
		const float Pi = (float)Math.PI;
		const float TwoPi = (float)(Math.PI * 2.0);

		/// <summary>
		/// Eased value of t (0..1). overshoot is the Back overshoot or the Elastic amplitude; period is the
		/// Elastic period as a fraction of the duration (0 = the default).
		/// </summary>
		internal static float Evaluate(Ease ease, float t, float overshoot, float period)
		{
			switch (ease)
			{
				case Ease.Unset: return Evaluate(Ease.OutQuad, t, overshoot, period);
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - Cos(t * HalfPi);
				case Ease.OutSine: return Sin(t * HalfPi);
				case Ease.InOutSine: return -(Cos(Pi * t) - 1f) / 2f;
				case Ease.OutQuad: return Out(t, 2);
				case Ease.InOutQuad: return InOut(t, 2);
				case Ease.InCubic: return In(t, 3);
				case Ease.OutCubic: return Out(t, 3);
				case Ease.InOutCubic: return InOut(t, 3);
				case Ease.OutQuart: return Out(t, 4);
				case Ease.OutCirc: return Sqrt(1f - (t - 1f) * (t - 1f));
				case Ease.OutElastic: return 1f - ElasticIn(1f - t, overshoot, period > 0f ? period : DefaultElasticPeriod);
				case Ease.InBack: return BackIn(t, overshoot);
				case Ease.OutBack: return 1f - BackIn(1f - t, overshoot);
				case Ease.InOutBack:
				{
					float s = overshoot * 1.525f;
					return t < 0.5f ? BackIn(2f * t, s) / 2f : 1f - BackIn(2f - 2f * t, s) / 2f;
				}
				default: return t;
			}
		}

		static float In(float t, int power) { return Pow(t, power); }
		static float Out(float t, int power) { return 1f - Pow(1f - t, power); }
		static float InOut(float t, int power)
		{
			return t < 0.5f ? Pow(2f, power - 1) * Pow(t, power) : 1f - Pow(-2f * t + 2f, power) / 2f;
		}

		/// <summary>Back-in: dips below 0 by an amount set by s before rising to 1.</summary>
		static float BackIn(float t, float s)
		{
			return (s + 1f) * t * t * t - s * t * t;
		}

		/// <summary>
		/// Elastic-in: an oscillation growing exponentially towards t = 1. amplitude below 1 counts as 1;
		/// above 1 the phase is shifted so that the curve still meets 1 at the end.
		/// </summary>
		static float ElasticIn(float t, float amplitude, float period)
		{
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			float a = amplitude;
			float shift;
			if (a < 1f)
			{
				a = 1f;
				shift = period / 4f;
			}
			else
			{
				shift = period / TwoPi * (float)Math.Asin(1f / a);
			}
			float u = t - 1f;
			return -(a * Pow(2f, 10f * u) * Sin((u - shift) * TwoPi / period));
		}

		static float Sin(float x) { return (float)Math.Sin(x); }
		static float Cos(float x) { return (float)Math.Cos(x); }
		static float Sqrt(float x) { return (float)Math.Sqrt(Math.Max(0f, x)); }
		static float Pow(float x, float y) { return (float)Math.Pow(x, y); }
	}
}
