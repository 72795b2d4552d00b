// Plain stand-in for the Unity engine, written from the scripts' calls: Time (a simulated clock, 0.02 s a frame).
namespace UnityEngine
{
	public static class Time
	{
		internal const float Frame = 0.02f;
		const double FrameD = 0.02;
		internal static double now, real, fixedNow, fixedAccum = FrameD;
		internal static bool inFixed;

		public static float time { get { return (float)(inFixed ? fixedNow : now); } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : Frame * timeScale; } }
		public static float fixedTime { get { return (float)fixedNow; } }
		public static float fixedDeltaTime { get { return Frame; } }
		/// <summary>
		/// This advances a fixed 0.02 s per simulated frame and does not follow the wall clock as
		/// Unity's value does.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float timeScale { get; set; } = 1f;

		internal static bool TakeFixedStep()
		{
			if (fixedAccum < FrameD - 1e-9) return false;
			fixedAccum -= FrameD;
			return true;
		}

		internal static void Advance()
		{
			now += FrameD * timeScale;
			fixedAccum += FrameD * timeScale;
			real += FrameD;
		}

		internal static void Reset()
		{
			now = real = fixedNow = 0;
			fixedAccum = FrameD;
			inFixed = false;
			timeScale = 1f;
		}
	}
}
