// Stand-in for UnityEngine.Time: game time that advances one fixed step per frame (deterministic, no wall clock).
namespace UnityEngine
{
	/// <summary>
	/// Frame time. Each frame adds EngineRuntime.FrameStep × timeScale to time; realtimeSinceStartup adds the unscaled step.
	/// </summary>
	public static partial class Time
	{
		private static float s_Time;
		private static float s_DeltaTime;
		private static float s_UnscaledTime;
		private static int s_FrameCount;
		private static float s_TimeScale = 1f;
		private static float s_FixedDeltaTime = 0.02f;
		private static float s_TimeSinceLevelLoadStart;

		public static float time
		{
			get { return s_Time; }
		}

		public static float deltaTime
		{
			get { return s_DeltaTime; }
		}

		public static float unscaledDeltaTime
		{
			// A fixed step, where Unity measures the last frame's real length.
			get { return EngineRuntime.FrameStep; }
		}

		public static float unscaledTime
		{
			get { return s_UnscaledTime; }
		}

		public static float realtimeSinceStartup
		{
			// Unscaled frame steps summed, not Unity's wall clock.
			get { return s_UnscaledTime; }
		}

		public static float smoothDeltaTime
		{
			// Equals deltaTime; Unity's is smoothed over frames.
			get { return s_DeltaTime; }
		}

		public static float timeSinceLevelLoad
		{
			get { return s_Time - s_TimeSinceLevelLoadStart; }
		}

		public static int frameCount
		{
			get { return s_FrameCount; }
		}

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value; }
		}

		public static float fixedDeltaTime
		{
			get { return s_FixedDeltaTime; }
			set { s_FixedDeltaTime = value; }
		}

		internal static void Advance(float step)
		{
			s_FrameCount++;
			s_DeltaTime = step * s_TimeScale;
			s_Time += s_DeltaTime;
			s_UnscaledTime += step;
		}

		internal static void LevelLoaded()
		{
			s_TimeSinceLevelLoadStart = s_Time;
		}

		internal static void ResetState()
		{
			s_Time = 0f;
			s_DeltaTime = 0f;
			s_UnscaledTime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
			s_FixedDeltaTime = 0.02f;
			s_TimeSinceLevelLoadStart = 0f;
		}
	}
}
