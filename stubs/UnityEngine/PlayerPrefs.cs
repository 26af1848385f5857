// Stand-in for the engine's PlayerPrefs: settings kept in memory (UnityEngine).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>
		/// Lost at process exit, unlike Unity, which saves them to disk.
		/// </summary>
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return s_values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static string GetString(string key, string defaultValue) { object v; return s_values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { s_values[key] = value; }
		public static void DeleteAll() { s_values.Clear(); }
	}
}
