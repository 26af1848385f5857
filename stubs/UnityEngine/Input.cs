// Stand-in for the engine's Input, KeyCode, Touch and TouchPhase: nothing is pressed unless a test presses a key or a mouse button (UnityEngine).
namespace UnityEngine
{
	public enum KeyCode { Alpha1, Alpha2, Alpha3, B, D, Escape, F, F1, F3, F9, F10, F11, F12, G, H, J, M, Mouse0, Q, R, S, T, Tab, V, Z }

	public enum TouchPhase { Began, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; internal set; }
		public Vector2 position { get; internal set; }
	}

	public static class Input
	{
		static KeyCode? s_testKey;
		static int s_testFrame;

		// Test-only: the player presses this key; GetKeyDown answers true for it during the next
		// frame only (EngineHost.Step), as the engine does for one press.
		public static void SetKeyDownForTest(KeyCode key) { s_testKey = key; s_testFrame = Time.frameCount + 1; }

		public static bool GetKeyDown(KeyCode key) { return s_testKey == key && Time.frameCount == s_testFrame; }
		static int? s_mouseDown, s_mouseUp;
		static int s_mouseDownFrame, s_mouseUpFrame;

		// Test-only: the player presses or releases this mouse button, seen during the next frame only.
		public static void SetMouseButtonDownForTest(int button) { s_mouseDown = button; s_mouseDownFrame = Time.frameCount + 1; }
		public static void SetMouseButtonUpForTest(int button) { s_mouseUp = button; s_mouseUpFrame = Time.frameCount + 1; }

		public static bool GetMouseButtonDown(int button) { return s_mouseDown == button && Time.frameCount == s_mouseDownFrame; }
		public static bool GetMouseButtonUp(int button) { return s_mouseUp == button && Time.frameCount == s_mouseUpFrame; }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
	}
}
