// Stand-in for the engine's immediate-mode GUI and GUILayout: nothing is drawn; a button is clicked when the host presses it (UnityEngine).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);
		static readonly List<string> s_pressed = new List<string>();

		// Host-only: the player presses the button with this text; the next Button call for it
		// (an OnGUI of the player loop) answers true, once.
		public static void PressButtonForTest(string text) { s_pressed.Add(text); }

		public static bool Button(Rect position, string text) { return s_pressed.Remove(text); }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
	}
}
