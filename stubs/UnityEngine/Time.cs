// Stand-in for Unity's Time (UnityEngine): the clock of the player loop. EngineLoop.Step advances it by one frame of
// EngineLoop.FrameTime unscaled seconds, scaled by timeScale; inside FixedUpdate deltaTime is the fixed step.
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		internal static double s_UnscaledTime;
		internal static double s_FixedTime;
		internal static float s_DeltaTime;
		internal static float s_UnscaledDeltaTime;
		internal static bool s_InFixedStep;
		private static float s_TimeScale = 1f;
		private static float s_FixedDeltaTime = 0.02f;

		public static float time
		{
			get { return s_InFixedStep ? (float)s_FixedTime : (float)s_Time; }
		}

		public static float deltaTime
		{
			get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return s_UnscaledDeltaTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_UnscaledTime; }
		}

		public static int frameCount { get; internal set; }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set
			{
				if (value < 0f || float.IsNaN(value))
				{
					Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
					return;
				}
				s_TimeScale = value;
			}
		}

		public static float fixedDeltaTime
		{
			get { return s_FixedDeltaTime; }
			set { s_FixedDeltaTime = value > 0.0001f ? value : 0.0001f; }
		}

		internal static void Reset()
		{
			s_Time = 0;
			s_UnscaledTime = 0;
			s_FixedTime = 0;
			s_DeltaTime = 0f;
			s_UnscaledDeltaTime = 0f;
			s_InFixedStep = false;
			s_TimeScale = 1f;
			s_FixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}
}
