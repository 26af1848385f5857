/*
 * Defines a pet that, once initialized with a level, registers one cooldown skill; each time the
 * skill fires it queues a donut item for the pet's PetMove to fly to and drop. GetSkillInfo
 * reports the same cooldown formula for display.
 */
using UnityEngine;

public class Pet0 : PetCharacter
{
	CoolTimeBaseSkill m_makeFoodSkill;
	
	public Pet0()
	{
		m_type = Type.Pet0;
		
		int[] frames = new int[]{0, 1, 3, 1, 0, 1, 2, 1, 0};
		float[] frameSeconds = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		
		m_aniData = new MNGUIAnimationData(m_type.ToString(), frames, frameSeconds, -1f);
	}
	
	public override void Init (int level)
	{
		base.Init (level);

		// The cooldown shrinks by half a second per level above 1: level 1 waits 20 seconds and
		// level 11 waits 15.
		m_makeFoodSkill = new CoolTimeBaseSkill(20f - ((m_level - 1) * 0.5f), 1f, MakeFood, true);
		m_coolTimeBaseSkillList.Add(m_makeFoodSkill);
	}
	
	public void MakeFood()
	{
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600, 180, 0), "ItemAnimation", "donut_1");
	}
	
	/// <summary>
	/// A level of 0 means the pet's own m_level. Value 0 gives the first info text, value 1 gives
	/// the second text formatted with the cooldown, and any other value goes to the base.
	/// </summary>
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
			float time = 20f - ((level - 1) * 0.5f); 
			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		default:
			return base.GetSkillInfo (value, level);
		}
	}
}
