// Stand-in for the Unity engine: Time, advanced by EngineLoop.RunFrame and settable by the example.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; set; }
		public static float deltaTime { get; set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get; set; }
		public static int frameCount { get; set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += step;
			frameCount++;
		}

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			realtimeSinceStartup = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
