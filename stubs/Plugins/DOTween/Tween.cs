// Stand-in for DOTween's Tween, Tweener and callback delegates (DG.Tweening): the timeline of one tween (delay, loops,
// easing, callbacks, completion, kill) advanced by the player loop through TweenRunner.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate void TweenCallback<in T>(T value);
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>
	/// A tween or sequence. Created playing; advanced each frame (after a delay) until its loops are done, then
	/// completed and, with autoKill, killed. The settings and controls are extension methods (TweenSettingsExtensions,
	/// TweenExtensions) so that calls on a null tween do nothing instead of throwing.
	/// </summary>
	public abstract class Tween
	{
		/// <summary>The object the tween was made on (for DOKill / DOTween.Kill by target).</summary>
		internal object target;

		internal float delay;
		internal float elapsedDelay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease ease = Ease.OutQuad;
		internal Func<float, float> customEase;
		internal float overshootOrAmplitude = EaseCurves.DefaultOvershoot;
		internal bool easeParamsSet;
		internal bool autoKill = true;
		internal bool isIndependentUpdate;
		internal bool isRelative;
		internal GameObject link;
		internal bool hasLink;

		internal TweenCallback onPlay, onComplete, onStepComplete;

		internal bool active = true;
		internal bool playing = true;
		internal bool complete;
		internal bool startupDone;
		internal bool playFired;

		/// <summary>The sequence this tween was added to (it then advances only through it).</summary>
		internal Sequence parent;

		/// <summary>Time since the start (after the delay), across loops.</summary>
		internal float position;
		internal int completedLoops;

		/// <summary>Times this close (seconds) count as reached, so that frames of 1/60 s add up to whole durations.</summary>
		internal const float Epsilon = 1e-4f;

		internal Tween()
		{
		}

		/// <summary>Length of one loop, without delay.</summary>
		internal abstract float LoopDuration { get; }

		/// <summary>Length of all loops (infinity with infinite loops), without delay.</summary>
		internal float FullDuration
		{
			get
			{
				if (loops < 0) return float.PositiveInfinity;
				return LoopDuration * Math.Max(1, loops);
			}
		}

		internal abstract void Startup();

		/// <summary>Shows the tween at a time inside one loop, for that loop's index.</summary>
		internal abstract void Render(float loopTime, int loopIndex);

		/// <summary>Called when a new loop begins (after the previous one reached its end).</summary>
		internal virtual void BeginLoop(int loopIndex)
		{
		}

		internal float EaseValue(float t)
		{
			if (customEase != null) return customEase(t);
			if (easeParamsSet) return EaseCurves.Evaluate(ease, t, overshootOrAmplitude, 0f);
			bool elastic = ease == Ease.OutElastic;
			return EaseCurves.Evaluate(ease, t, elastic ? 1f : EaseCurves.DefaultOvershoot, 0f);
		}

		internal bool TargetDestroyed
		{
			get
			{
				UnityEngine.Object o = target as UnityEngine.Object;
				if (!ReferenceEquals(o, null) && o == null) return true;
				return hasLink && link == null;
			}
		}

		/// <summary>One frame of the player loop for a top-level tween.</summary>
		internal void Advance(float dt)
		{
			if (!active || !playing || complete) return;
			if (TargetDestroyed)
			{
				Kill(false);
				return;
			}
			if (elapsedDelay < delay - Epsilon)
			{
				elapsedDelay += dt;
				if (elapsedDelay < delay - Epsilon) return;
				dt = Math.Max(0f, elapsedDelay - delay);
				elapsedDelay = delay;
			}
			if (!startupDone) Startup();
			if (!playFired)
			{
				playFired = true;
				Fire(onPlay);
				if (!active) return;
			}
			GoTo(position + dt);
		}

		/// <summary>
		/// Moves forward to a time across loops (clamped to the full duration), rendering the end of each loop it
		/// passes, firing OnStepComplete per loop, and completing at the end.
		/// </summary>
		internal void GoTo(float to)
		{
			if (!startupDone) Startup();
			if (!active || complete) return;
			float d = LoopDuration;
			if (d <= 0f)
			{
				// A zero-length tween runs all its loops at once.
				int n = loops < 0 ? 1 : Math.Max(1, loops);
				while (completedLoops < n)
				{
					if (completedLoops > 0) BeginLoop(completedLoops);
					Render(0f, completedLoops);
					completedLoops++;
					Fire(onStepComplete);
					if (!active) return;
				}
				position = 0f;
				Finish();
				return;
			}
			if (loops >= 0 && to > d * Math.Max(1, loops)) to = d * Math.Max(1, loops);
			while (true)
			{
				float loopEnd = (completedLoops + 1) * d;
				if (to < loopEnd - Epsilon) break;
				Render(d, completedLoops);
				if (!active) return;
				completedLoops++;
				position = loopEnd;
				Fire(onStepComplete);
				if (!active) return;
				if (loops >= 0 && completedLoops >= Math.Max(1, loops))
				{
					Finish();
					return;
				}
				BeginLoop(completedLoops);
			}
			position = to;
			Render(to - completedLoops * d, completedLoops);
		}

		/// <summary>Puts the tween at a time across loops without any callbacks (rewind, backwards sequences).</summary>
		internal void RenderSilently(float fullTime)
		{
			if (!startupDone) return;
			float d = LoopDuration;
			complete = false;
			if (d <= 0f)
			{
				completedLoops = 0;
				position = 0f;
				if (fullTime <= 0f) Render(-1f, 0);
				else Render(0f, Math.Max(0, (loops < 0 ? 1 : Math.Max(1, loops)) - 1));
				return;
			}
			int n = loops < 0 ? int.MaxValue : Math.Max(1, loops);
			int k = (int)Math.Floor(fullTime / d);
			float local = fullTime - k * d;
			if (k >= n)
			{
				k = n - 1;
				local = d;
			}
			if (k < 0)
			{
				k = 0;
				local = 0f;
			}
			completedLoops = k;
			position = fullTime;
			Render(local, k);
		}

		void Finish()
		{
			complete = true;
			playing = false;
			Fire(onComplete);
			if (!active) return;
			if (autoKill && parent == null) Kill(false);
		}

		/// <summary>Sends the tween to its end (no effect with infinite loops).</summary>
		internal void CompleteNow(bool withCallbacks)
		{
			if (!active || complete || loops < 0) return;
			elapsedDelay = delay;
			if (!startupDone) Startup();
			this.muteInner = !withCallbacks;
			try
			{
				GoTo(FullDuration);
			}
			finally
			{
				this.muteInner = false;
			}
		}

		/// <summary>When set, the callbacks inside a sequence (its callback entries and nested tweens') stay silent.</summary>
		internal bool muteInner;

		internal bool InnerMuted
		{
			get
			{
				for (Tween t = this; t != null; t = t.parent)
				{
					if (t.muteInner) return true;
				}
				return false;
			}
		}

		internal void Kill(bool completeFirst)
		{
			if (!active) return;
			if (completeFirst) CompleteNow(true);
			if (!active) return;
			active = false;
			playing = false;
			OnKilled();
		}

		internal virtual void OnKilled()
		{
		}

		/// <summary>
		/// Runs a callback. Callbacks of tweens inside a sequence are muted when the sequence is completed without
		/// callbacks. An exception in a callback is logged, as the real library does, and the tween goes on.
		/// </summary>
		internal void Fire(TweenCallback callback)
		{
			if (callback == null) return;
			if (parent != null && parent.InnerMuted) return;
			try
			{
				callback();
			}
			catch (Exception e)
			{
				Debug.LogError("DOTween callback error: " + e);
			}
		}
	}

	/// <summary>
	/// A tween of values: at its start it reads the start values and builds the function that sets the eased
	/// progress (0..1, outside for overshooting eases).
	/// </summary>
	public class Tweener : Tween
	{
		readonly float duration;
		readonly Func<Tweener, Action<float>> setup;
		Action<float> apply;

		internal Tweener(object target, float duration, Func<Tweener, Action<float>> setup)
		{
			this.target = target;
			this.duration = duration < 0f ? 0f : duration;
			this.setup = setup;
			TweenRunner.Add(this);
		}

		internal override float LoopDuration
		{
			get { return duration; }
		}

		internal override void Startup()
		{
			if (startupDone) return;
			startupDone = true;
			apply = setup(this);
		}

		internal override void Render(float loopTime, int loopIndex)
		{
			if (apply == null) return;
			if (TargetDestroyed)
			{
				// Safe mode: a tween whose target or link was destroyed stops instead of touching it.
				if (parent == null) Kill(false);
				return;
			}
			float p = duration > 0f ? loopTime / duration : (loopTime < 0f ? 0f : 1f);
			if (p < 0f) p = 0f;
			if (p > 1f) p = 1f;
			if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) p = 1f - p;
			float e = EaseValue(p);
			apply(e);
		}
	}
}
