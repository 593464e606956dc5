// Stand-in for DOTween's tween manager (DG.Tweening): the list of live tweens, advanced once per frame on the player
// loop (UnityEngine.EngineLoop.Updating) and emptied when the host resets the engine (EngineLoop.Resetting).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	internal static class TweenRunner
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static bool hooked;

		internal static void Add(Tween t)
		{
			Hook();
			tweens.Add(t);
		}

		static void Hook()
		{
			if (hooked) return;
			hooked = true;
			EngineLoop.Updating += Update;
			EngineLoop.Resetting += Clear;
		}

		/// <summary>Advances every top-level tween by this frame's scaled time, or unscaled time with SetUpdate(true).</summary>
		static void Update()
		{
			float dt = Time.deltaTime;
			float udt = Time.unscaledDeltaTime;
			Tween[] now = tweens.ToArray();
			foreach (Tween t in now)
			{
				if (!t.active || t.parent != null) continue;
				t.Advance(t.isIndependentUpdate ? udt : dt);
			}
			Purge();
		}

		static void Purge()
		{
			tweens.RemoveAll(t => !t.active || t.parent != null);
		}

		/// <summary>The engine was reset: every object is gone, so the tweens are dropped without callbacks.</summary>
		static void Clear()
		{
			foreach (Tween t in tweens)
			{
				t.active = false;
				t.playing = false;
			}
			tweens.Clear();
		}

		/// <summary>Live top-level tweens (a copy), optionally only those whose target is the given object.</summary>
		internal static List<Tween> Live(object targetOrNull, bool any)
		{
			List<Tween> result = new List<Tween>();
			foreach (Tween t in tweens)
			{
				if (!t.active || t.parent != null) continue;
				if (any || SameTarget(t.target, targetOrNull)) result.Add(t);
			}
			return result;
		}

		static bool SameTarget(object a, object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (a == null || b == null) return false;
			if (a is UnityEngine.Object || b is UnityEngine.Object) return false;
			return a.Equals(b);
		}
	}
}
