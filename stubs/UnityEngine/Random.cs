// Stand-in for Unity's Random (UnityEngine.Random): one seeded System.Random behind Range (int: max exclusive,
// float: max inclusive), value (0..1 inclusive), and points in/on the unit circle and sphere.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		// 0..1, both ends included.
		public static float value { get { return generator.Next(0, 0x1000001) / (float)0x1000000; } }

		// Float range: min..max, both ends included.
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * value;
		}

		// Int range: min included, max excluded; equal ends give min; when min > max the result lies in (max, min].
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive < maxExclusive) return (int)(minInclusive + (long)(generator.NextDouble() * ((long)maxExclusive - minInclusive)));
			if (minInclusive > maxExclusive) return (int)(minInclusive - (long)(generator.NextDouble() * ((long)minInclusive - maxExclusive)));
			return minInclusive;
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = (float)(generator.NextDouble() * 2.0 * Math.PI);
				float radius = MathF.Sqrt(value);
				return new Vector2(MathF.Cos(angle) * radius, MathF.Sin(angle) * radius);
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				float zc = Range(-1f, 1f);
				float angle = (float)(generator.NextDouble() * 2.0 * Math.PI);
				float rc = MathF.Sqrt(MathF.Max(0f, 1f - zc * zc));
				return new Vector3(rc * MathF.Cos(angle), rc * MathF.Sin(angle), zc);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get { return onUnitSphere * MathF.Cbrt(value); }
		}
	}
}
