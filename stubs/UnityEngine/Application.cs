// Stand-in for the engine's Application, AsyncOperation, RuntimePlatform, SystemLanguage and LogType (UnityEngine).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, IPhonePlayer, Android }

	public enum SystemLanguage { Chinese, English, Japanese, Korean }

	public enum LogType { Error, Warning, Log, Exception }

	public class AsyncOperation : YieldInstruction
	{
		internal int m_index;
		internal string m_name;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback s_logCallback;

		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = 60;

		// Android: the game's native bridge (MAndroidManager) is the Android one, so that is the
		// platform whose code path runs (WebView's iOS/OS X branch is skipped).
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static void RegisterLogCallback(LogCallback handler) { s_logCallback = handler; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static void LoadLevel(int index) { EngineHost.Load(index, null); }

		// The scene loads at the next frame once allowSceneActivation is true; until then progress
		// stays at 0.9.
		public static AsyncOperation LoadLevelAsync(int index) { return LoadAsync(index, null); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return LoadAsync(-1, levelName); }
		static AsyncOperation LoadAsync(int index, string name)
		{
			AsyncOperation op = new AsyncOperation { m_index = index, m_name = name };
			EngineHost.s_loads.Add(op);
			return op;
		}

		// Ends the player loop (the host reads EngineHost.IsQuitting).
		public static void Quit()
		{
			EngineHost.IsQuitting = true;
			foreach (MonoBehaviour b in EngineHost.s_behaviours.ToArray())
				if (!b.m_destroyed) EngineHost.Send(b, "OnApplicationQuit", null);
		}
	}
}
