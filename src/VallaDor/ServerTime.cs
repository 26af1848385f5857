using System;

namespace VallaDor
{
	/// <summary>
	/// The server's clock: local time plus the offset taken at login (Server.ServerData).
	/// </summary>
	public static class ServerTime
	{
		public static DateTime GetTime()
		{
			return Server.ServerData.GetTime();
		}
	}
}
