/*
 * The bonus is 0 through level 1, then 0.01 per two levels by integer halving: level 4 gives (5/2)
 * × 0.01 = 0.02.
 */
namespace Server
{
	static class ValueForPlayerLevel
	{
		public static double GetPointBonusPerPlayerLevel(int playerLevel)
		{
			if (playerLevel <= 1)
			{
				return 0;
			}
			return ((playerLevel + 1) / 2) * 0.01;
		}
	}
}
