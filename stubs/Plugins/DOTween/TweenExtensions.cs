// Stand-in for DOTween's TweenExtensions (DG.Tweening): controls on a tween (Kill, Complete, Play, Pause, Restart,
// IsActive, IsPlaying). Extension methods, so that calling them on a null tween does nothing. Tweens inside a
// sequence are controlled through the sequence.
namespace DG.Tweening
{
	public static class TweenExtensions
	{
		/// <summary>Kills the tween (first sending it to its end if complete is true). Null-safe.</summary>
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || !t.active || t.parent != null) return;
			t.Kill(complete);
		}

		/// <summary>Sends the tween to its end, firing its OnComplete (no effect with infinite loops).</summary>
		public static void Complete(this Tween t)
		{
			Complete(t, false);
		}

		/// <summary>withCallbacks: also fire the callbacks inside a sequence on the way to its end.</summary>
		public static void Complete(this Tween t, bool withCallbacks)
		{
			if (t == null || !t.active || t.parent != null) return;
			t.CompleteNow(withCallbacks);
		}

		public static T Play<T>(this T t) where T : Tween
		{
			if (t == null || !t.active || t.parent != null || t.complete) return t;
			t.playing = true;
			return t;
		}

		public static T Pause<T>(this T t) where T : Tween
		{
			if (t == null || !t.active || t.parent != null) return t;
			if (t.playing)
			{
				t.playing = false;
				t.playFired = false;
			}
			return t;
		}

		/// <summary>Back to the start values and playing again (with its delay unless includeDelay is false).</summary>
		public static void Restart(this Tween t, bool includeDelay = true)
		{
			if (t == null || !t.active || t.parent != null) return;
			t.Rewind(includeDelay);
			if (!includeDelay) t.elapsedDelay = t.delay;
			t.playing = true;
			t.playFired = false;
		}

		/// <summary>True until the tween is killed.</summary>
		public static bool IsActive(this Tween t)
		{
			return t != null && t.active;
		}

		/// <summary>True while the tween is active, not paused and not complete.</summary>
		public static bool IsPlaying(this Tween t)
		{
			return t != null && t.active && t.playing && !t.complete;
		}
	}
}
