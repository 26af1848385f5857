// Stand-in for the engine's SystemInfo: fixed plain values of this machine (UnityEngine).
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		// Stable per machine: derived once from the machine name.
		public static string deviceUniqueIdentifier { get; } = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
		public static string deviceModel { get { return "PC"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}
}
