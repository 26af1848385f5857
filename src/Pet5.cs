/*
 * Passive pet that adds a level-scaled integer to the player character's m_scoreFastTakePoint and
 * shows the same number in GetSkillInfo.
 */
using UnityEngine;

public class Pet5 : PetCharacter
{
	public Pet5()
	{
		m_type = Type.Pet5;
		int[] aniIndexs = new int[]{0, 1, 3, 1, 0, 1, 2, 1, 0};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// Adds 30 at level 1 plus 1 for each further level, so level 10 adds 39.
		Player.Instance.m_playerCharacter.m_scoreFastTakePoint += 30 + (level - 1) * 1;
	}

	public override string GetSkillInfo(int value, int level = 0)
	{
		if (level == 0)
			level = m_level;
		
		if (value == 0)
		{
			return LocalizationManager.Instance.GetPetInfo1(m_type);
		}
		else if (value == 1)
		{
			// The integer result is converted to float for formatting and uses the same formula as
			// Init.
			float perent = 30 + (level - 1) * 1;
			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), perent);
		}
		else
			return base.GetSkillInfo(value, level);
	}
}
