/*
 * Gives the shared level calculator a ten-level cap and the character calculator's curve, so level
 * 2 needs 100 + 1 × 0.8 × 1000 = 900.
 */
namespace Server
{
	public class PetLevelCalculator : LevelCalculator
	{
		public PetLevelCalculator()
		{
		}

		protected override int GetMaxLevel()
		{
			return 10;
		}

		protected override long GenerateExperienceFromLevel(int level)
		{
			return (long)(100 + (level - 1) * (level - 1) * (level * 0.4) * 1000);
		}
	}
}
