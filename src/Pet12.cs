/*
 * Defines a pet that sets the player character's stamina-drain reduction from its level on Init.
 * GetSkillInfo shows the same value as a percent.
 */
using UnityEngine;

public class Pet12 : PetCharacter
{
	public Pet12()
	{
		m_type = Type.Pet12;
		
		int[] frames = new int[]{0, 1, 3, 1, 0, 1, 2, 1, 0};
		float[] frameSeconds = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		
		m_aniData = new MNGUIAnimationData(m_type.ToString(), frames, frameSeconds, -1f);
	}
	
	public override void Init (int level)
	{
		base.Init (level);
		// The assignment replaces any earlier value of the field. Level 6 gives 0.15 + 5 × 0.01 =
		// 0.20, which is shown as 20.
		Player.Instance.m_playerCharacter.m_antiDecreseStaminaPersent = 0.15f + (level - 1) * 0.01f;
	}
	
	public override string GetSkillInfo(int value, int level = 0)
	{
		if(level == 0)
		{
			level = m_level;
		}

		switch(value)
		{
		case 0:
			return LocalizationManager.Instance.GetPetInfo1(m_type);
		case 1:
			float per = 15 + (level - 1) * 1;
			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), per);
		default:
			return base.GetSkillInfo (value, level);
		}
	}
}
