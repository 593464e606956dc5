// Stand-in for More Effective Coroutines' Timing and CoroutineHandle (namespace MEC): coroutines of
// IEnumerator<float> run on the player loop (UnityEngine.EngineLoop.Updating). A yielded value is the time
// (Time.time) to resume at; 0, negative infinity or any past time resumes on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
	/// <summary>What starting a coroutine hands back. The game keeps none, so it names nothing here.</summary>
	public struct CoroutineHandle
	{
	}

	public static class Timing
	{
		sealed class Routine
		{
			internal IEnumerator<float> body;
			internal float resumeAt;
			internal bool alive = true;
			internal int lastFrame;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static bool hooked;

		/// <summary>The clock that yielded times refer to: the engine's scaled time.</summary>
		static float LocalTime
		{
			get { return Time.time; }
		}

		/// <summary>Starts a coroutine: it runs to its first yield at once, then on the player loop.</summary>
		public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine)
		{
			Hook();
			if (coroutine == null) return default(CoroutineHandle);
			Routine r = new Routine { body = coroutine };
			if (Step(r)) routines.Add(r);
			return default(CoroutineHandle);
		}

		/// <summary>The value to yield to wait this many seconds.</summary>
		public static float WaitForSeconds(float waitTime)
		{
			if (float.IsNaN(waitTime)) waitTime = 0f;
			return LocalTime + waitTime;
		}

		/// <summary>Calls the action after a delay (seconds of scaled time).</summary>
		public static CoroutineHandle CallDelayed(float delay, Action action)
		{
			return action == null ? default(CoroutineHandle) : RunCoroutine(Delayed(delay, action));
		}

		static IEnumerator<float> Delayed(float delay, Action action)
		{
			yield return WaitForSeconds(delay);
			action();
		}

		static void Hook()
		{
			if (hooked) return;
			hooked = true;
			EngineLoop.Updating += Update;
			EngineLoop.Resetting += () => routines.Clear();
		}

		/// <summary>Resumes each coroutine whose time has come, once per frame.</summary>
		static void Update()
		{
			Routine[] now = routines.ToArray();
			foreach (Routine r in now)
			{
				if (!r.alive || r.lastFrame == Time.frameCount || LocalTime + 1e-4f < r.resumeAt) continue;
				if (!Step(r)) r.alive = false;
			}
			routines.RemoveAll(r => !r.alive);
		}

		/// <summary>Runs the coroutine to its next yield. False when it has ended (or thrown, which is logged).</summary>
		static bool Step(Routine r)
		{
			// At most one step per frame: a coroutine started during a frame next runs on the following one.
			r.lastFrame = Time.frameCount;
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Debug.LogError("MEC coroutine error: " + e);
				return false;
			}
			float v = r.body.Current;
			r.resumeAt = float.IsNaN(v) ? float.NegativeInfinity : v;
			return true;
		}
	}
}
