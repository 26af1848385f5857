/*
 * Gives the shared level calculator a ten-level cap and the curve 100 + (level-1) squared × 0.4 ×
 * level × 1000, so level 3 needs 4900.
 */
namespace Server
{
	public class CharacterLevelCalculator : LevelCalculator
	{
		public CharacterLevelCalculator()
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
