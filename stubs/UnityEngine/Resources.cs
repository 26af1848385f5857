// Stand-in for the engine's Resources and TextAsset (UnityEngine).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		// A prefab the project lacks is a blank template (an empty GameObject named after the path,
		// not in the scene) that Instantiate copies; a sound is a silent clip; a text is read from
		// a file under Resources/ (current folder, then the program's), else null.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			Object found;
			if (s_loaded.TryGetValue(key, out found)) return found;
			string name = Path.GetFileName(path);
			if (systemTypeInstance == typeof(GameObject)) found = new GameObject(name, false);
			else if (systemTypeInstance == typeof(AudioClip)) found = new AudioClip { name = name };
			else if (systemTypeInstance == typeof(TextAsset)) found = ReadText(path, name);
			if (found != null) s_loaded[key] = found;
			return found;
		}

		static TextAsset ReadText(string path, string name)
		{
			foreach (string dir in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				foreach (string ext in new[] { ".txt", ".xml", ".bytes", "" })
				{
					string file = Path.Combine(dir, "Resources", path + ext);
					if (File.Exists(file)) return new TextAsset { name = name, bytes = File.ReadAllBytes(file) };
				}
			return null;
		}

		// The project has no sound files, so a folder of clips is empty.
		public static Object[] LoadAll(string path, Type systemTypeInstance) { return new Object[0]; }

		public static void UnloadUnusedAssets() { }
	}
}
