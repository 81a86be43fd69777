// Stand-in for Unity's Time (engine not available here): real seconds; deltaTime is the real time
// between the last two frames the host ran.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		private static readonly Stopwatch s_Clock = Stopwatch.StartNew();
		private static float s_DeltaTime;
		private static float s_LastFrame = -1f;
		private static int s_FrameCount;

		public static float deltaTime
		{
			get { return s_DeltaTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_Clock.Elapsed.TotalSeconds; }
		}

		public static int frameCount
		{
			get { return s_FrameCount; }
		}

		internal static void NextFrame()
		{
			float now = realtimeSinceStartup;
			s_DeltaTime = s_LastFrame < 0f ? 0f : now - s_LastFrame;
			s_LastFrame = now;
			s_FrameCount++;
		}
	}
}
