// Stand-in for the engine's Debug log: standard output, and the callback the game registered (UnityEngine).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly object s_lock = new object();

		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		internal static void LogException(Exception e) { Write(e, LogType.Exception); }

		// Background socket threads log too, so one message is written at a time.
		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (s_lock)
			{
				Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
				if (Application.s_logCallback != null) Application.s_logCallback(text, type == LogType.Log ? "" : Environment.StackTrace, type);
			}
		}
	}
}
