// Stand-in for DOTween's static entry points (DG.Tweening): DOTween (Sequence, To, Kill, Complete) and DOVirtual
// (DelayedCall, Float, EasedValue).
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

		/// <summary>Kills the tweens made on an object (or with that id). Returns how many.</summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			if (targetOrId == null) return 0;
			return KillList(TweenRunner.Live(targetOrId, false), complete);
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

		/// <summary>The value between from and to at a progress (0..1) on an ease, with the elastic amplitude (or back
		/// overshoot) and period given.</summary>
		public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType, float amplitude, float period)
		{
			return from + (to - from) * EaseCurves.Evaluate(easeType, lifetimePercentage, amplitude, period);
		}
	}
}
