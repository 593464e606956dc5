// Stand-in for DOTween's value plug-ins (DG.Tweening): how a tween of a float, Vector2, Vector3 or Color reads its
// start, applies SetRelative and sets the eased value (optionally snapped to whole numbers).
using System;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Builds tweens for a float, Vector2, Vector3, Color, one Vector3 axis or a colour's alpha:
	/// each hands Tweener a factory that reads the start through the getter, adds the end value to
	/// it when the tween is relative, and returns a function of the eased fraction e that
	/// interpolates and calls the setter. Snap rounds halves away from zero, and only when snapping
	/// is on.
	/// </summary>
	internal static class Tweens
	{
		internal static Tweener ValueF(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, bool snapping)
		{
			return new Tweener(target, duration, tw =>
			{
				float start = getter();
				float end = tw.isRelative ? start + endValue : endValue;
				return e => setter(Snap(start + (end - start) * e, snapping));
			});
		}

		internal static Tweener ValueV2(object target, DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration, bool snapping)
		{
			return new Tweener(target, duration, tw =>
			{
				Vector2 start = getter();
				Vector2 end = tw.isRelative ? new Vector2(start.x + endValue.x, start.y + endValue.y) : endValue;
				return e => setter(new Vector2(
					Snap(start.x + (end.x - start.x) * e, snapping),
					Snap(start.y + (end.y - start.y) * e, snapping)));
			});
		}

		internal static Tweener ValueV3(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, bool snapping)
		{
			return new Tweener(target, duration, tw =>
			{
				Vector3 start = getter();
				Vector3 end = tw.isRelative ? Add(start, endValue) : endValue;
				return e => setter(Snap(Lerp(start, end, e), snapping));
			});
		}

		internal static Tweener ValueC(object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return new Tweener(target, duration, tw =>
			{
				Color start = getter();
				Color end = tw.isRelative
					? new Color(start.r + endValue.r, start.g + endValue.g, start.b + endValue.b, start.a + endValue.a)
					: endValue;
				return e => setter(new Color(
					start.r + (end.r - start.r) * e,
					start.g + (end.g - start.g) * e,
					start.b + (end.b - start.b) * e,
					start.a + (end.a - start.a) * e));
			});
		}

		/// <summary>One axis of a Vector3 property; the other axes keep their current values.</summary>
		internal static Tweener Axis(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, int axis, float endValue, float duration, bool snapping)
		{
			return new Tweener(target, duration, tw =>
			{
				float start = Get(getter(), axis);
				float end = tw.isRelative ? start + endValue : endValue;
				return e => setter(Set(getter(), axis, Snap(start + (end - start) * e, snapping)));
			});
		}

		/// <summary>Only the alpha of a colour; the other channels keep their current values.</summary>
		internal static Tweener Alpha(object target, DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
		{
			return new Tweener(target, duration, tw =>
			{
				float start = getter().a;
				float end = tw.isRelative ? start + endValue : endValue;
				return e =>
				{
					Color c = getter();
					setter(new Color(c.r, c.g, c.b, start + (end - start) * e));
				};
			});
		}

		internal static float Get(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		internal static Vector3 Set(Vector3 v, int axis, float value)
		{
			if (axis == 0) return new Vector3(value, v.y, v.z);
			if (axis == 1) return new Vector3(v.x, value, v.z);
			return new Vector3(v.x, v.y, value);
		}

		internal static Vector3 Add(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		internal static Vector3 Scale(Vector3 a, float k)
		{
			return new Vector3(a.x * k, a.y * k, a.z * k);
		}

		internal static Vector3 Lerp(Vector3 a, Vector3 b, float e)
		{
			return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
		}

		internal static float Snap(float v, bool snapping)
		{
			return snapping ? (float)Math.Round(v, MidpointRounding.AwayFromZero) : v;
		}

		internal static Vector3 Snap(Vector3 v, bool snapping)
		{
			return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
		}
	}
}
