// Stand-in for DOTween's TweenSettingsExtensions (DG.Tweening): chained settings (SetEase, SetDelay, SetLoops,
// SetRelative, SetAutoKill, SetUpdate, SetLink, SetTarget), callbacks (OnPlay, OnComplete) and Sequence building (Append, Join,
// Insert, intervals and callbacks). A null tween is handed back unchanged.
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		// ---- settings ----

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t == null) return t;
			t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
			t.customEase = null;
			t.easeParamsSet = false;
			return t;
		}

		/// <summary>With an overshoot for the Back eases (or an amplitude for the Elastic ones).</summary>
		public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
		{
			if (t == null) return t;
			t.SetEase(ease);
			t.overshootOrAmplitude = overshoot;
			t.easeParamsSet = true;
			return t;
		}

		/// <summary>Waits this long (seconds) before starting. Ignored once the tween is inside a sequence.</summary>
		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (t == null || t.parent != null) return t;
			t.delay = delay < 0f ? 0f : delay;
			return t;
		}

		/// <summary>Plays the tween this many times (-1: forever), restarting each time.</summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			if (t == null || t.parent != null) return t;
			t.loops = loops == 0 ? 1 : (loops < 0 ? -1 : loops);
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (t == null || t.parent != null) return t;
			t.SetLoops(loops);
			t.loopType = loopType;
			return t;
		}

		/// <summary>The end value counts from the start value (read when the tween starts).</summary>
		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
		{
			if (t == null || t.startupDone) return t;
			t.isRelative = isRelative;
			return t;
		}

		/// <summary>Whether the tween is killed when it completes (default true).</summary>
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
		{
			if (t == null) return t;
			t.autoKill = autoKillOnCompletion;
			return t;
		}

		/// <summary>true: the tween runs on unscaled time (ignores Time.timeScale).</summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			if (t == null) return t;
			t.isIndependentUpdate = isIndependentUpdate;
			return t;
		}

		/// <summary>Kills the tween when the GameObject is destroyed.</summary>
		public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween
		{
			if (t == null || ReferenceEquals(gameObject, null)) return t;
			t.link = gameObject;
			t.hasLink = true;
			return t;
		}

		/// <summary>Makes the object the tween's target, so DOKill / DOTween.Kill on it find the tween.</summary>
		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			if (t != null) t.target = target;
			return t;
		}

		// ---- callbacks ----

		/// <summary>Called when the tween starts playing after its delay, and each time it resumes from a pause.</summary>
		public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null) t.onPlay = action;
			return t;
		}

		/// <summary>Called when the tween reaches its end (all loops).</summary>
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null) t.onComplete = action;
			return t;
		}

		// ---- sequences (content can be added until the sequence starts playing) ----

		/// <summary>Adds a tween at the end of the sequence.</summary>
		public static Sequence Append(this Sequence s, Tween t)
		{
			if (s != null) s.DoAppend(t);
			return s;
		}

		/// <summary>Adds a tween at the same time as the last appended or inserted one.</summary>
		public static Sequence Join(this Sequence s, Tween t)
		{
			if (s != null) s.DoJoin(t);
			return s;
		}

		/// <summary>Adds a tween at a time (seconds) in the sequence.</summary>
		public static Sequence Insert(this Sequence s, float atPosition, Tween t)
		{
			if (s != null) s.DoInsert(atPosition, t);
			return s;
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			if (s != null) s.DoAppendInterval(interval);
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			if (s != null) s.DoInsertCallback(s.LoopDuration, callback);
			return s;
		}

		public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
		{
			if (s != null) s.DoInsertCallback(atPosition, callback);
			return s;
		}
	}
}
