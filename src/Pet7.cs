/*
 * Pet with one timed skill that asks the shared pet's PetMove to produce a "magnet" item at a
 * fixed screen position. GetSkillInfo shows the same level-based value.
 */
using UnityEngine;

public class Pet7 : PetCharacter
{
	private CoolTimeBaseSkill m_makeMagnetItem;

	public Pet7()
	{
		m_type = Type.Pet7;
		int[] aniIndexs = new int[]{0, 1, 2, 3, 0, 1, 2, 3, 0};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// Starts at 45 and drops 0.5 per level: level 1 gives 45 and level 5 gives 43.
		// GetSkillInfo(1) repeats this formula.
		m_makeMagnetItem = new CoolTimeBaseSkill(45f - ((level - 1) * 0.5f), 1f, MakeMagnetItem, true, false);
		m_coolTimeBaseSkillList.Add(m_makeMagnetItem);
	}

	public void MakeMagnetItem()
	{
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600f, 180f, 0f), "ItemAnimation", "magnet");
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
			float time = 45f - ((level - 1) * 0.5f);

			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		}
		else
			return base.GetSkillInfo(value, level);
	}
}
