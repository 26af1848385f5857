// Stand-in for the engine's immediate-mode GUI and GUILayout: nothing is drawn or clicked (UnityEngine).
namespace UnityEngine
{
	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);
		public static bool Button(Rect position, string text) { return false; }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
	}
}
