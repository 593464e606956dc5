// Part of the stand-in Unity engine, in Unity's place as the player: the host API that steps the player loop.
// Step() plays one frame: Time advances; fixed steps (FixedUpdate, then Physics.Simulate) run by an accumulator of
// scaled time; Start for new scripts; Update; Invokes; the Updating event (tweens, MEC); LateUpdate; pending Destroys;
// then the frame's key presses are cleared.
// Reset() wipes the world for a fresh start; RunRuntimeInitializeMethods() plays the engine's start-up calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>Unscaled seconds per frame.</summary>
		public static float FrameTime = 1f / 60f;

		// Unity's Time.maximumDeltaTime: at most this much scaled time is simulated by fixed steps per frame.
		private const double MaximumDeltaTime = 1.0 / 3.0;

		private static double s_FixedAccumulator;

		/// <summary>Raised by Reset() after the world is wiped: plug-ins clear their own state.</summary>
		public static event Action Resetting;

		/// <summary>Raised every frame after Update and Invokes, before LateUpdate.</summary>
		public static event Action Updating;

		/// <summary>Set by Application.Quit().</summary>
		public static bool QuitRequested { get; internal set; }

		public static void Reset(string persistentDataPath)
		{
			Lifecycle.DestroyEverything();
			Invokes.Clear();
			Time.Reset();
			s_FixedAccumulator = 0;
			Input.Reset();
			Screen.Reset();
			Application.Reset(persistentDataPath);
			QualitySettings.Reset();
			PlayerPrefs.Load();
			QuitRequested = false;
			Action handler = Resetting;
			if (handler != null)
			{
				handler();
			}
		}

		/// <summary>Calls every static method marked [RuntimeInitializeOnLoadMethod] in the assemblies, in load-type order
		/// (SubsystemRegistration, AfterAssembliesLoaded, BeforeSplashScreen, BeforeSceneLoad, AfterSceneLoad).</summary>
		public static void RunRuntimeInitializeMethods(params Assembly[] assemblies)
		{
			List<(int order, int index, MethodInfo method)> found = new List<(int, int, MethodInfo)>();
			foreach (Assembly assembly in assemblies)
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = Array.FindAll(e.Types, t => t != null);
				}
				foreach (Type type in types)
				{
					foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						RuntimeInitializeOnLoadMethodAttribute attr = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
						if (attr != null && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
						{
							found.Add((LoadOrder(attr.loadType), found.Count, m));
						}
					}
				}
			}
			found.Sort((a, b) => a.order != b.order ? a.order.CompareTo(b.order) : a.index.CompareTo(b.index));
			foreach ((int order, int index, MethodInfo method) entry in found)
			{
				Messages.Call(null, entry.method, null);
			}
		}

		private static int LoadOrder(RuntimeInitializeLoadType type)
		{
			switch (type)
			{
				case RuntimeInitializeLoadType.SubsystemRegistration: return 0;
				default: return 4;
			}
		}

		/// <summary>Plays one frame.</summary>
		public static void Step()
		{
			Input.BeginFrame();

			float frame = FrameTime;
			Time.s_UnscaledDeltaTime = frame;
			Time.s_DeltaTime = frame * Time.timeScale;
			Time.s_UnscaledTime += frame;
			Time.s_Time += Time.s_DeltaTime;
			Time.frameCount++;

			// Scripts made since the last frame start before their first FixedUpdate.
			Lifecycle.RunStarts();

			s_FixedAccumulator += Math.Min(Time.s_DeltaTime, MaximumDeltaTime);
			float fixedStep = Time.fixedDeltaTime;
			while (s_FixedAccumulator >= fixedStep - 1e-7)
			{
				s_FixedAccumulator -= fixedStep;
				Time.s_FixedTime += fixedStep;
				Time.s_InFixedStep = true;
				try
				{
					Lifecycle.RunFixedUpdate();
					try
					{
						Physics.Simulate(fixedStep);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
				finally
				{
					Time.s_InFixedStep = false;
				}
			}

			Lifecycle.RunStarts();
			Lifecycle.RunUpdate();
			Invokes.Run();
			Raise(Updating);
			Lifecycle.RunLateUpdate();
			Lifecycle.RunPendingDestroys();

			Input.EndFrame();
		}

		/// <summary>Steps frames until that many unscaled seconds have passed.</summary>
		public static void Run(float seconds)
		{
			double end = Time.s_UnscaledTime + seconds - FrameTime * 0.5;
			while (Time.s_UnscaledTime < end)
			{
				Step();
			}
		}

		/// <summary>The key is down (GetKeyDown and GetKey) during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.Press(key);
		}

		private static void Raise(Action handler)
		{
			if (handler == null)
			{
				return;
			}
			foreach (Delegate d in handler.GetInvocationList())
			{
				try
				{
					((Action)d)();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}
}
