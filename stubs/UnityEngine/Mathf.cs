// Stand-in for Unity's Mathf (UnityEngine): float math helpers with Unity's documented semantics, built on System.MathF.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = MathF.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }
		public static float Tan(float f) { return MathF.Tan(f); }
		public static float Asin(float f) { return MathF.Asin(f); }
		public static float Acos(float f) { return MathF.Acos(f); }
		public static float Atan(float f) { return MathF.Atan(f); }
		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
		public static float Sqrt(float f) { return MathF.Sqrt(f); }
		public static float Abs(float f) { return MathF.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Pow(float f, float p) { return MathF.Pow(f, p); }
		public static float Exp(float power) { return MathF.Exp(power); }
		public static float Log(float f) { return MathF.Log(f); }
		public static float Log(float f, float p) { return MathF.Log(f, p); }
		public static float Log10(float f) { return MathF.Log10(f); }
		public static float Floor(float f) { return MathF.Floor(f); }
		public static float Ceil(float f) { return MathF.Ceiling(f); }
		// Unity rounds halves to the even number, as System.Math does by default.
		public static float Round(float f) { return MathF.Round(f); }
		public static int FloorToInt(float f) { return (int)MathF.Floor(f); }
		public static int CeilToInt(float f) { return (int)MathF.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)MathF.Round(f); }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Min(params float[] values)
		{
			if (values.Length == 0) return 0f;
			float m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
			return m;
		}
		public static int Min(params int[] values)
		{
			if (values.Length == 0) return 0;
			int m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
			return m;
		}
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Max(params float[] values)
		{
			if (values.Length == 0) return 0f;
			float m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
			return m;
		}
		public static int Max(params int[] values)
		{
			if (values.Length == 0) return 0;
			int m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
			return m;
		}

		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}
		public static int Clamp(int value, int min, int max)
		{
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }
		public static float InverseLerp(float a, float b, float value)
		{
			if (a == b) return 0f;
			return Clamp01((value - a) / (b - a));
		}
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360f);
			if (delta > 180f) delta -= 360f;
			return a + delta * Clamp01(t);
		}
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Abs(target - current) <= maxDelta) return target;
			return current + Sign(target - current) * maxDelta;
		}
		public static float DeltaAngle(float current, float target)
		{
			float delta = Repeat(target - current, 360f);
			if (delta > 180f) delta -= 360f;
			return delta;
		}
		public static float MoveTowardsAngle(float current, float target, float maxDelta)
		{
			float delta = DeltaAngle(current, target);
			if (-maxDelta < delta && delta < maxDelta) return target;
			return MoveTowards(current, current + delta, maxDelta);
		}
		public static float Repeat(float t, float length)
		{
			return Clamp(t - Floor(t / length) * length, 0f, length);
		}
		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - Abs(t - length);
		}
		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = t * t * (3f - 2f * t);
			return from + (to - from) * t;
		}
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			// Critically damped spring, as described in Game Programming Gems 4, ch. 1.10.
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float originalTarget = target;
			float maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float result = target + (change + temp) * exp;
			if ((originalTarget - current > 0f) == (result > originalTarget))
			{
				result = originalTarget;
				currentVelocity = (result - originalTarget) / deltaTime;
			}
			return result;
		}

		public static bool Approximately(float a, float b)
		{
			return Abs(b - a) < Max(1e-6f * Max(Abs(a), Abs(b)), float.Epsilon * 8f);
		}

		public static bool IsPowerOfTwo(int value) { return value > 0 && (value & (value - 1)) == 0; }
		public static int NextPowerOfTwo(int value)
		{
			if (value <= 0) return 0;
			int p = 1;
			while (p < value) p <<= 1;
			return p;
		}

		// A plain 2D gradient noise in 0..1 (own implementation, hashed lattice gradients with quintic fade).
		public static float PerlinNoise(float x, float y)
		{
			int x0 = FloorToInt(x), y0 = FloorToInt(y);
			float fx = x - x0, fy = y - y0;
			float u = Fade(fx), v = Fade(fy);
			float n00 = Grad(x0, y0, fx, fy);
			float n10 = Grad(x0 + 1, y0, fx - 1f, fy);
			float n01 = Grad(x0, y0 + 1, fx, fy - 1f);
			float n11 = Grad(x0 + 1, y0 + 1, fx - 1f, fy - 1f);
			float nx0 = n00 + (n10 - n00) * u;
			float nx1 = n01 + (n11 - n01) * u;
			float n = nx0 + (nx1 - nx0) * v;
			return Clamp01(n * 0.5f / 0.7072f + 0.5f);
		}

		static float Fade(float t) { return t * t * t * (t * (t * 6f - 15f) + 10f); }

		static float Grad(int ix, int iy, float dx, float dy)
		{
			unchecked
			{
				uint h = (uint)ix * 0x8da6b343u ^ (uint)iy * 0xd8163841u;
				h ^= h >> 13;
				h *= 0x5bd1e995u;
				h ^= h >> 15;
				float angle = (h & 0xffff) / 65536f * 2f * MathF.PI;
				return MathF.Cos(angle) * dx + MathF.Sin(angle) * dy;
			}
		}
	}
}
