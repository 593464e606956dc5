// Stand-in for DOTween's punch, shake, jump and rotation plug-ins (DG.Tweening): the offset paths of punches and
// shakes (ending back at the start), the arcs of jumps, and the Euler paths of the RotateModes.
using System;
using UnityEngine;

namespace DG.Tweening
{
	internal static class Oscillation
	{
		/// <summary>Number of swings: about vibrato per second of duration, at least two.</summary>
		internal static int Segments(int vibrato, float duration)
		{
			return Math.Max(2, (int)(vibrato * duration));
		}

		/// <summary>
		/// Waypoints of a punch, as multiples of the punch vector: first the full punch, then swings to the other
		/// side (scaled by elasticity, 0..1) and back, shrinking to 0 at the end.
		/// </summary>
		internal static Vector3[] PunchPoints(Vector3 punch, int vibrato, float elasticity, float duration)
		{
			if (elasticity < 0f) elasticity = 0f;
			if (elasticity > 1f) elasticity = 1f;
			int n = Segments(vibrato, duration);
			Vector3[] points = new Vector3[n];
			for (int i = 0; i < n - 1; i++)
			{
				float decay = (n - i) / (float)n;
				float side = i % 2 == 0 ? 1f : -elasticity;
				points[i] = Tweens.Scale(punch, side * decay);
			}
			points[n - 1] = Vector3.zero;
			return points;
		}

		/// <summary>
		/// Waypoints of a shake: offsets of the given strength per axis in random directions, each turned away from
		/// the reverse of the previous one by up to randomness degrees, shrinking to 0 with fadeOut, ending at 0.
		/// </summary>
		internal static Vector3[] ShakePoints(Vector3 strength, int vibrato, float randomness, bool fadeOut, float duration)
		{
			int n = Segments(vibrato, duration);
			Vector3[] points = new Vector3[n];
			Vector3 dir = RandomDirection();
			for (int i = 0; i < n - 1; i++)
			{
				if (i > 0) dir = Turn(new Vector3(-dir.x, -dir.y, -dir.z), UnityEngine.Random.Range(-randomness, randomness));
				float amp = fadeOut ? (n - i) / (float)n : 1f;
				points[i] = new Vector3(dir.x * strength.x * amp, dir.y * strength.y * amp, dir.z * strength.z * amp);
			}
			points[n - 1] = Vector3.zero;
			return points;
		}

		/// <summary>Offset along a path that starts at 0 and passes the points at equal intervals, smoothly.</summary>
		internal static Vector3 Along(Vector3[] points, float e)
		{
			if (e <= 0f) return Vector3.zero;
			if (e >= 1f) return points[points.Length - 1];
			float pos = e * points.Length;
			int i = (int)pos;
			if (i >= points.Length) i = points.Length - 1;
			float u = pos - i;
			float s = 0.5f - 0.5f * (float)Math.Cos(Math.PI * u);
			Vector3 from = i == 0 ? Vector3.zero : points[i - 1];
			return Tweens.Lerp(from, points[i], s);
		}

		static Vector3 RandomDirection()
		{
			for (int tries = 0; tries < 32; tries++)
			{
				Vector3 v = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
				float len = (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
				if (len > 0.05f && len <= 1f) return new Vector3(v.x / len, v.y / len, v.z / len);
			}
			return new Vector3(1f, 0f, 0f);
		}

		/// <summary>Turns a unit vector by an angle (degrees) around a random axis perpendicular to it.</summary>
		static Vector3 Turn(Vector3 v, float degrees)
		{
			Vector3 r = RandomDirection();
			// axis = v x r, normalised
			Vector3 axis = new Vector3(v.y * r.z - v.z * r.y, v.z * r.x - v.x * r.z, v.x * r.y - v.y * r.x);
			float len = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			if (len < 1e-4f) return v;
			axis = new Vector3(axis.x / len, axis.y / len, axis.z / len);
			// Rotation about an axis perpendicular to v: v cos + (axis x v) sin.
			double a = degrees * Math.PI / 180.0;
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			Vector3 k = new Vector3(axis.y * v.z - axis.z * v.y, axis.z * v.x - axis.x * v.z, axis.x * v.y - axis.y * v.x);
			return new Vector3(v.x * c + k.x * s, v.y * c + k.y * s, v.z * c + k.z * s);
		}

		/// <summary>Height above the straight line of a jump with numJumps arcs of the given power at progress e.</summary>
		internal static float JumpHeight(float e, int numJumps, float power)
		{
			if (numJumps < 1) numJumps = 1;
			if (e <= 0f || e >= 1f) return 0f;
			float pos = e * numJumps;
			float u = pos - (float)Math.Floor(pos);
			return power * 4f * u * (1f - u);
		}

		/// <summary>
		/// The setter of a rotation tween for a RotateMode: start is the current rotation, endValue the Euler angles
		/// asked for (with SetRelative, added to the start angles).
		/// </summary>
		internal static Action<float> Rotation(Tweener tw, Quaternion start, Vector3 endValue, RotateMode mode, Action<Quaternion> set)
		{
			Vector3 from = start.eulerAngles;
			Vector3 to = tw.isRelative ? Tweens.Add(from, endValue) : endValue;
			if (mode == RotateMode.Fast && !tw.isRelative)
			{
				// The shortest way on each axis to the same end orientation.
				to = new Vector3(from.x + Wrap(to.x - from.x), from.y + Wrap(to.y - from.y), from.z + Wrap(to.z - from.z));
			}
			return e => set(Quaternion.Euler(Tweens.Lerp(from, to, e)));
		}

		/// <summary>An angle difference brought into -180..180.</summary>
		static float Wrap(float d)
		{
			d %= 360f;
			if (d > 180f) d -= 360f;
			if (d < -180f) d += 360f;
			return d;
		}
	}
}
