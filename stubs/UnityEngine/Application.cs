// Stand-in for the Unity engine: Application and Screen, settable by the example.

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		private static LogCallback s_logCallback;

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static string dataPath = System.AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string persistentDataPath = System.AppContext.BaseDirectory.TrimEnd('/', '\\');
		// Set by Quit; the example stops its frame loop on it.
		public static bool quitRequested;

		// Called by LoadLevel with the level's name after the old level's objects are gone; the example builds the level.
		public static System.Action<string> levelBuilder;

		public static void RegisterLogCallback(LogCallback handler)
		{
			s_logCallback = handler;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			if (s_logCallback != null)
			{
				s_logCallback(condition, stackTrace, type);
			}
		}

		public static void LoadLevel(string name)
		{
			EngineLoop.UnloadLevel();
			if (levelBuilder != null)
			{
				levelBuilder(name);
			}
		}

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
		public static bool showCursor { get; set; } = true;
	}
}
