// Stand-in for DOTween's Sequence (DG.Tweening): a timeline of nested tweens, intervals and callbacks that plays
// as one tween (its own delay, loops, ease and callbacks).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		sealed class Entry
		{
			internal float at;
			internal Tween tween;
			internal TweenCallback callback;
			internal int order;

			internal float End
			{
				get { return tween == null ? at : at + tween.FullDuration; }
			}
		}

		readonly List<Entry> entries = new List<Entry>();
		float duration;
		float lastInsertAt;
		Entry[] sorted;
		/// <summary>Timeline position last rendered; below 0 means rewound (nothing passed yet).</summary>
		float lastPos = -1f;

		internal Sequence()
		{
			ease = Ease.Linear;
			TweenRunner.Add(this);
		}

		internal override float LoopDuration
		{
			get { return duration; }
		}

		/// <summary>Content can change only until the sequence starts playing.</summary>
		internal bool Locked
		{
			get { return startupDone || !active; }
		}

		internal void DoInsert(float at, Tween t)
		{
			if (Locked || t == null || !t.active || t.parent != null || ReferenceEquals(t, this)) return;
			t.parent = this;
			// A nested tween's delay becomes an offset in the timeline; infinite loops play once.
			at += t.delay;
			t.delay = 0f;
			t.elapsedDelay = 0f;
			if (t.loops < 0) t.loops = 1;
			t.autoKill = false;
			t.playing = true;
			lastInsertAt = at;
			Entry e = new Entry { at = at, tween = t, order = entries.Count };
			entries.Add(e);
			if (e.End > duration) duration = e.End;
		}

		internal void DoAppend(Tween t)
		{
			DoInsert(duration, t);
		}

		internal void DoJoin(Tween t)
		{
			DoInsert(lastInsertAt, t);
		}

		internal void DoInsertCallback(float at, TweenCallback callback)
		{
			if (Locked || callback == null) return;
			entries.Add(new Entry { at = at, callback = callback, order = entries.Count });
			if (at > duration) duration = at;
		}

		internal void DoAppendInterval(float interval)
		{
			if (Locked) return;
			duration += Math.Max(0f, interval);
		}

		internal override void Startup()
		{
			if (startupDone) return;
			startupDone = true;
			List<Entry> list = new List<Entry>(entries);
			list.Sort((a, b) => a.at != b.at ? a.at.CompareTo(b.at) : a.order.CompareTo(b.order));
			sorted = list.ToArray();
		}

		internal override void Render(float loopTime, int loopIndex)
		{
			if (sorted == null) return;
			float pos = loopTime;
			if (duration > 0f)
			{
				float p = loopTime / duration;
				if (p < 0f) p = 0f;
				if (p > 1f) p = 1f;
				if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) p = 1f - p;
				pos = ease == Ease.Linear && customEase == null ? p * duration : EaseValue(p) * duration;
			}
			else if (loopTime < 0f)
			{
				pos = -1f;
			}
			if (pos >= lastPos) Forward(pos);
			else Backward(pos);
			lastPos = pos;
		}

		void Forward(float pos)
		{
			bool muted = InnerMuted;
			foreach (Entry e in sorted)
			{
				if (!active) return;
				if (e.callback != null)
				{
					if (e.at > lastPos + Epsilon && e.at <= pos + Epsilon && !muted) Call(e.callback);
					continue;
				}
				Tween t = e.tween;
				if (!t.active || t.complete || pos + Epsilon < e.at) continue;
				t.GoTo(Math.Max(0f, Math.Min(pos - e.at, t.FullDuration)));
			}
		}

		void Backward(float pos)
		{
			for (int i = sorted.Length - 1; i >= 0; i--)
			{
				Entry e = sorted[i];
				if (e.tween == null || !e.tween.startupDone) continue;
				if (e.at > lastPos) continue;
				float local = pos - e.at;
				if (local < 0f) local = 0f;
				e.tween.RenderSilently(Math.Min(local, e.tween.FullDuration));
			}
		}

		internal override void BeginLoop(int loopIndex)
		{
			if (sorted == null) return;
			if (loopType == LoopType.Yoyo)
			{
				// Odd loops play the timeline backwards from its end; even ones forwards from a rewound state.
				if (loopIndex % 2 == 0)
				{
					foreach (Entry e in sorted)
					{
						if (e.tween != null) ResetState(e.tween);
					}
					lastPos = -1f;
				}
				return;
			}
			// Restart: later tweens are undone first so that the earliest
			// start values win where several tweens drive the same property.
			for (int i = sorted.Length - 1; i >= 0; i--)
			{
				Tween t = sorted[i].tween;
				if (t == null) continue;
				if (t.startupDone) t.RenderSilently(0f);
				ResetState(t);
			}
			lastPos = -1f;
		}

		static void ResetState(Tween t)
		{
			t.complete = false;
			t.completedLoops = 0;
			t.position = 0f;
			t.BeginLoop(0);
		}

		void Call(TweenCallback callback)
		{
			try
			{
				callback();
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.LogError("DOTween callback error: " + ex);
			}
		}

		internal override void OnKilled()
		{
			foreach (Entry e in entries)
			{
				if (e.tween != null) e.tween.Kill(false);
			}
		}
	}
}
