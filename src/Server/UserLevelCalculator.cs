/*
 * Gives the shared level calculator a 99-level cap and a piecewise-linear experience table: fixed
 * values up to level 6, then bands of ten levels with a larger step per level in each band.
 */
namespace Server
{
	public class UserLevelCalculator : LevelCalculator
	{
		public UserLevelCalculator()
		{
		}

		protected override int GetMaxLevel()
		{
			return 99;
		}

		protected override long GenerateExperienceFromLevel(int level)
		{
			// Each band starts where the previous one ends, e.g. level 10 gives 22000 in either
			// band; level 15 gives 22000 + 6000 × 5 = 52000 and level 99 gives 3612000 + 182000 ×
			// 9 = 5250000.
			if (level == 1)
				return 0;
			else if (level == 2)
				return 300;
			else if (level == 3)
				return 1000;
			else if (level == 4)
				return 2000;
			else if (level == 5)
				return 3000;
			else if (level == 6)
				return 6000;
			else if (level <= 10)
				return 6000 + 4000 * (level - 6);
			else if (level <= 20)
				return 22000 + 6000 * (level - 10);
			else if (level <= 30)
				return 82000 + 9000 * (level - 20);
			else if (level <= 40)
				return 172000 + 14000 * (level - 30);
			else if (level <= 50)
				return 312000 + 22000 * (level - 40);
			else if (level <= 60)
				return 532000 + 36000 * (level - 50);
			else if (level <= 70)
				return 892000 + 57000 * (level - 60);
			else if (level <= 80)
				return 1462000 + 87000 * (level - 70);
			else if (level <= 90)
				return 2332000 + 128000 * (level - 80);
			else
				return 3612000 + 182000 * (level - 90);
		}
	}
}
