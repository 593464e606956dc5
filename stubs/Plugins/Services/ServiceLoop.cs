// Stand-in helper shared by the outside-service stand-ins (Unity IAP, SayKit, AppLovin MAX): no vendor code of its own.
// A store or an ad network answers later, not inside the call that asked; this runs those answers on the engine's player
// loop (EngineLoop.Updating), each when its time on the loop's clock (Time.realtimeSinceStartup) has come, and drops them
// when the host resets the engine.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class ServiceLoop
{
	private struct Pending
	{
		public float due;
		public Action action;
	}

	private static readonly List<Pending> pending = new List<Pending>();
	private static bool hooked;

	/// <summary>Seconds on the player loop's unscaled clock.</summary>
	internal static float Now
	{
		get { return Time.realtimeSinceStartup; }
	}

	/// <summary>Runs the action on the player loop once the given seconds have passed (0: this frame's or the next frame's Updating).</summary>
	internal static void Later(float seconds, Action action)
	{
		Hook();
		pending.Add(new Pending { due = Now + seconds, action = action });
	}

	internal static void Soon(Action action)
	{
		Later(0f, action);
	}

	private static void Hook()
	{
		if (hooked)
		{
			return;
		}
		hooked = true;
		EngineLoop.Updating += Run;
		EngineLoop.Resetting += () => pending.Clear();
	}

	private static void Run()
	{
		if (pending.Count == 0)
		{
			return;
		}
		float now = Now;
		List<Action> due = new List<Action>();
		for (int i = 0; i < pending.Count; i++)
		{
			if (pending[i].due <= now)
			{
				due.Add(pending[i].action);
				pending.RemoveAt(i);
				i--;
			}
		}
		foreach (Action action in due)
		{
			action();
		}
	}
}
