// Stand-in for Unity's Vector2 (UnityEngine): a 2D float vector with Unity's operators and statics.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public const float kEpsilon = 0.00001f;
		public const float kEpsilonNormalSqrt = 1e-15f;

		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }
		public static Vector2 right { get { return new Vector2(1f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }

		public void Normalize()
		{
			float mag = magnitude;
			if (mag > kEpsilon) this = this / mag;
			else this = zero;
		}

		public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

		// Unsigned angle in degrees, 0..180.
		public static float Angle(Vector2 from, Vector2 to)
		{
			float denom = MathF.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (denom < kEpsilonNormalSqrt) return 0f;
			float dot = Mathf.Clamp(Dot(from, to) / denom, -1f, 1f);
			return MathF.Acos(dot) * Mathf.Rad2Deg;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
	}
}
