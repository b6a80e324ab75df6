// Stand-in for the Unity engine: Debug writes to the console and to Application's log callback.
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Debug
	{
		public static bool isDebugBuild
		{
			// Fixed true; release player builds in Unity give false.
			get { return true; }
		}

		private static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			string stackTrace = type == LogType.Error || type == LogType.Exception ? Environment.StackTrace : "";
			Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
			Application.RaiseLog(text, stackTrace, type);
		}

		public static void Log(object message)
		{
			Write(LogType.Log, message);
		}

		/// <summary>
		/// Context is dropped; Unity only uses it to highlight that object in the editor.
		/// </summary>
		public static void Log(object message, Object context)
		{
			Write(LogType.Log, message);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message);
		}

		public static void LogWarning(object message, Object context)
		{
			Write(LogType.Warning, message);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message);
		}

		public static void LogError(object message, Object context)
		{
			Write(LogType.Error, message);
		}

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception);
		}

		public static void LogException(Exception exception, Object context)
		{
			Write(LogType.Exception, exception);
		}
	}
}
