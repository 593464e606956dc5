// Stand-in for DOTween's TweenExtensions (DG.Tweening): controls on a tween (Kill, Play, Pause, IsActive). Extension
// methods, so that calling them on a null tween does nothing. Tweens inside a sequence are controlled through the
// sequence.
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

		/// <summary>True until the tween is killed.</summary>
		public static bool IsActive(this Tween t)
		{
			return t != null && t.active;
		}
	}
}
