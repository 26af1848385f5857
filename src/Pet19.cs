/*
 * Pet that raises the score and coin multipliers in GameManager by a level-scaled amount. Outside
 * the tutorial, a Ch11 player character also gets a timed skill with a fixed first argument of 70
 * that makes a "fever" item. RemoveSpecialAbility takes that skill back out of
 * m_coolTimeBaseSkillList when the previous character was Ch11.
 */
using UnityEngine;
using System;

public class Pet19 : PetCharacter
{
	private CoolTimeBaseSkill m_skillMakeItem;

	public Pet19()
	{
		m_type = Type.Pet19;
		int[] aniIndexs = new int[]{0, 1, 3, 1, 0, 1, 2, 1, 0};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// Both bonuses are applied before the tutorial check, so they hold in the tutorial too:
		// level 1 adds 0.35 and level 6 adds 0.45.
		GameManager.Instance.m_takePersentScore += 0.35f + ((level - 1) * 0.02f);
		GameManager.Instance.m_takePersentCoin += 0.35f + ((level - 1) * 0.02f);

		if (GameManager.Instance.m_isTutorial == true)
			return;

		if (Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch11)
		{
			m_skillMakeItem = new CoolTimeBaseSkill(70f, 1f, MakeFeverItem, true, false);
			m_coolTimeBaseSkillList.Add(m_skillMakeItem);
		}
	}

	public void MakeFeverItem()
	{
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600f, 180f, 0f), "ItemAnimation", "fever");
	}

	public override string GetSpecialSkillToCharacter(PlayerCharacter playerCharacter)
	{
		if(playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch11)
		{
			return LocalizationManager.Instance.GetText("70초 마다 피버타임 아이템 생성");
		}
		else
		{
			return base.GetSpecialSkillToCharacter(playerCharacter);
		}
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
			// Shows Init's fraction as a whole-number percent: level 6 gives 35 + 10 = 45,
			// matching 0.45.
			float time = 35 + (level - 1) * 2;

			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		}
		else
			return base.GetSkillInfo(value, level);
	}

	public override void RemoveSpecialAbility(PlayerCharacter beforePlayerCharacter)
	{
		if (beforePlayerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch11)
		{
			m_coolTimeBaseSkillList.Remove(m_skillMakeItem);
		}
	}
}
