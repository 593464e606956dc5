// Stand-in for DOTween's static entry points (DG.Tweening): DOTween (Sequence, To, Kill, KillAll, Complete,
// IsTweening) and DOVirtual (DelayedCall, Float, EasedValue).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		/// <summary>A new empty sequence, playing.</summary>
		public static Sequence Sequence()
		{
			return new Sequence();
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Tweens.ValueF(null, getter, setter, endValue, duration, false);
		}

		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return new Tweener(null, duration, tw =>
			{
				int start = getter();
				int end = tw.isRelative ? start + endValue : endValue;
				return e => setter((int)Math.Round(start + (end - start) * (double)e, MidpointRounding.AwayFromZero));
			});
		}

		public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			return Tweens.ValueV2(null, getter, setter, endValue, duration, false);
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Tweens.ValueV3(null, getter, setter, endValue, duration, false);
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return Tweens.ValueC(null, getter, setter, endValue, duration);
		}

		/// <summary>Kills the tweens made on an object (or with that id). Returns how many.</summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			if (targetOrId == null) return 0;
			return KillList(TweenRunner.Live(targetOrId, false), complete);
		}

		public static int KillAll(bool complete = false)
		{
			return KillList(TweenRunner.Live(null, true), complete);
		}

		/// <summary>Sends the tweens made on an object to their end. Returns how many.</summary>
		public static int Complete(object targetOrId, bool withCallbacks = false)
		{
			if (targetOrId == null) return 0;
			int n = 0;
			foreach (Tween t in TweenRunner.Live(targetOrId, false))
			{
				if (t.complete || t.loops < 0) continue;
				t.CompleteNow(withCallbacks);
				n++;
			}
			return n;
		}

		/// <summary>True if a live tween was made on the object (and, if asked, is playing).</summary>
		public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
		{
			if (targetOrId == null) return false;
			foreach (Tween t in TweenRunner.Live(targetOrId, false))
			{
				if (!t.complete && (!alsoCheckIfIsPlaying || t.playing)) return true;
			}
			return false;
		}

		static int KillList(List<Tween> list, bool complete)
		{
			int n = 0;
			foreach (Tween t in list)
			{
				if (!t.active) continue;
				t.Kill(complete);
				n++;
			}
			return n;
		}
	}

	public static class DOVirtual
	{
		/// <summary>Calls back after a delay; by default the delay runs on unscaled time.</summary>
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			Sequence s = DOTween.Sequence();
			s.DoAppendInterval(delay);
			s.onStepComplete = callback;
			s.isIndependentUpdate = ignoreTimeScale;
			return s;
		}

		/// <summary>Tweens a number from one value to another, handing each value to the callback.</summary>
		public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
		{
			float value = from;
			return DOTween.To(() => value, x =>
			{
				value = x;
				if (onVirtualUpdate != null) onVirtualUpdate(x);
			}, to, duration);
		}

		/// <summary>The value between from and to at a progress (0..1) on an ease.</summary>
		public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType)
		{
			bool elastic = easeType == Ease.InElastic || easeType == Ease.OutElastic || easeType == Ease.InOutElastic;
			float e = EaseCurves.Evaluate(easeType, lifetimePercentage, elastic ? 1f : EaseCurves.DefaultOvershoot, 0f);
			return from + (to - from) * e;
		}

		/// <summary>As above, with the elastic amplitude (or back overshoot) and period given.</summary>
		public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType, float amplitude, float period)
		{
			return from + (to - from) * EaseCurves.Evaluate(easeType, lifetimePercentage, amplitude, period);
		}
	}
}
