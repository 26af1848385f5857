/*
 * Passive pet that adds a level-scaled amount to GameManager's m_takePersentEXP in Init and
 * reports that amount in GetSkillInfo.
 */
using UnityEngine;

public class Pet2 : PetCharacter
{
	public Pet2()
	{
		m_type = Type.Pet2;
		int[] aniIndexs = new int[]{0, 1, 3, 1, 0, 1, 2, 1, 0};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// Level 1 adds 0.03, and each further level adds 0.005, so level 5 adds 0.05.
		GameManager.Instance.m_takePersentEXP += 0.03f + ((level - 1) * 0.005f);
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
			// Shows Init's fraction as a percent: level 5 gives 3 + 2 = 5.
			float perent = 3f + ((level - 1) * 0.5f);
			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), perent);
		}
		else
			return base.GetSkillInfo(value, level);
	}
}
