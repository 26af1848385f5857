/*
 * Pet with a single timed skill that passes itself and that skill to the player's ShieldMagnet
 * component. GetSkillInfo formats the skill's level-based value for display.
 */
using UnityEngine;
using System;

public class Pet18 : PetCharacter
{
	private CoolTimeBaseSkill m_makeShieldMagnet;

	public Pet18()
	{
		m_type = Type.Pet18;
		int[] aniIndexs = new int[]{0, 1, 2, 3, 4, 0};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.5f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// Starts at 55 and drops 0.5 per level, so level 1 gives 55 and level 11 gives 50. The two
		// flags are false, true, the reverse of the item-making pets.
		m_makeShieldMagnet = new CoolTimeBaseSkill(55f - ((level - 1) * 0.5f), 1f, MakeShieldMagnet, false, true);
		m_coolTimeBaseSkillList.Add(m_makeShieldMagnet);
	}

	public void MakeShieldMagnet()
	{
		Player.Instance.m_shieldMagnet.GetComponent<ShieldMagnet>().AddShieldMagnet(this, m_makeShieldMagnet);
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
			float time = 55f - ((level - 1) * 0.5f);

			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		}
		else
			return base.GetSkillInfo(value, level);
	}
}
