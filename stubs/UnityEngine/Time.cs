// Stand-in for the Unity engine's Time: a simulated clock that each host frame advances by a fixed step.
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		static float delta;
		static double scaledTime;
		static double realTime;
		static int frames;

		// The scaled time as a double, for the engine's own waits.
		internal static double now {
			get { return scaledTime; }
		}

		internal static void Advance(float step)
		{
			frames++;
			delta = step * scale;
			scaledTime += delta;
			realTime += step;
		}

		internal static void ResetClock()
		{
			scale = 1f;
			delta = 0f;
			scaledTime = 0.0;
			realTime = 0.0;
			frames = 0;
		}

		public static float time {
			get { return (float)scaledTime; }
		}

		public static float deltaTime {
			get { return delta; }
		}

		public static float timeScale {
			get { return scale; }
			set { scale = value; }
		}

		public static float realtimeSinceStartup {
			get { return (float)realTime; }
		}

		public static int frameCount {
			get { return frames; }
		}
	}
}
