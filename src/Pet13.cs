/*
 * Defines a pet with a cooldown skill that puts the pet's PetMove into hurdle-breaking mode for
 * three seconds. During that time PetMove seeks hurdles ahead of the pet and breaks them.
 * GetSkillInfo reports the cooldown.
 */
using UnityEngine;

public class Pet13 : PetCharacter
{
	CoolTimeBaseSkill m_brokenHurdleSkill;
	
	public Pet13()
	{
		m_type = Type.Pet13;
		
		int[] frames = new int[]{2, 1, 0, 1, 3, 1, 0, 1, 2};
		float[] frameSeconds = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		
		m_aniData = new MNGUIAnimationData(m_type.ToString(), frames, frameSeconds, -1f);
	}
	
	public override void Init (int level)
	{
		base.Init (level);
		// Level 1 waits 35 seconds between uses, and level 11 waits 30.
		m_brokenHurdleSkill = new CoolTimeBaseSkill(35f - ((level - 1) * 0.5f), 1f, FindHurdle, true);
		m_coolTimeBaseSkillList.Add(m_brokenHurdleSkill);
	}
	
	public void FindHurdle()
	{
		// The call overwrites any hurdle-breaking time still remaining instead of adding to it.
		GameManager.Instance.m_pet.m_petMove.SetBrokenHurdle(3f);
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
			float time = 35f - ((level - 1) * 0.5f);
			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		default:
			return base.GetSkillInfo (value, level);
		}
	}
}
