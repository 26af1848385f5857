using System;

namespace VallaDor
{
	/// <summary>
	/// Random numbers for the game data classes, from System.Random (Random.Shared is safe across
	/// threads).
	/// </summary>
	public static class Randomize
	{
		// A value in [0, 1).
		public static double RandomDouble()
		{
			return Random.Shared.NextDouble();
		}

		// A value in [min, max): max is excluded, so RandomRange(0, list.Count) is an index.
		public static int RandomRange(int min, int max)
		{
			return Random.Shared.Next(min, max);
		}
	}
}
