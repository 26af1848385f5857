/*
 * Passive pet that lengthens the player character's m_effectGiantTime by a level-scaled amount and
 * shows that amount in GetSkillInfo.
 */
using UnityEngine;

public class Pet3 : PetCharacter
{
	public Pet3()
	{
		m_type = Type.Pet3;
		int[] aniIndexs = new int[]{0, 1, 2, 3, 0, 4, 2, 3, 0};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// Adds 1 at level 1 plus 0.5 for each further level, so level 5 adds 3. GetSkillInfo(1)
		// uses the same formula.
		Player.Instance.m_playerCharacter.m_effectGiantTime += 1f + ((level - 1) * 0.5f);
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
			float time = 1f + ((level - 1) * 0.5f);
			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		}
		else
			return base.GetSkillInfo(value, level);
	}
}
