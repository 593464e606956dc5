// Stand-in for Unity's Mathf (UnityEngine): float math helpers with Unity's documented semantics, built on System.MathF.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = MathF.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;
		/// <summary>
		/// Always the smallest positive denormal float here, whereas Unity uses the smallest normal
		/// float instead on platforms that flush denormals to zero.
		/// </summary>
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }
		public static float Tan(float f) { return MathF.Tan(f); }
		public static float Atan(float f) { return MathF.Atan(f); }
		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
		public static float Sqrt(float f) { return MathF.Sqrt(f); }
		public static float Abs(float f) { return MathF.Abs(f); }
		public static float Log10(float f) { return MathF.Log10(f); }
		public static float Ceil(float f) { return MathF.Ceiling(f); }
		// Unity rounds halves to the even number, as System.Math does by default.
		public static float Round(float f) { return MathF.Round(f); }
		public static int FloorToInt(float f) { return (int)MathF.Floor(f); }
		public static int RoundToInt(float f) { return (int)MathF.Round(f); }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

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
		public static float InverseLerp(float a, float b, float value)
		{
			if (a == b) return 0f;
			return Clamp01((value - a) / (b - a));
		}
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Abs(target - current) <= maxDelta) return target;
			return current + Sign(target - current) * maxDelta;
		}
	}
}
