/*
 * Pet with a level-scaled timed skill that makes a "giant" item. For a Ch5 player character
 * outside the tutorial, it adds a second skill with a fixed first argument of 120 that makes a
 * "gold_giant" coin through "CoinAnimation". Init adds both skills to m_coolTimeBaseSkillList, and
 * RemoveSpecialAbility takes out only the coin skill when the previous character was Ch5.
 * GetSkillInfo reports only the giant-item value.
 */
using UnityEngine;
using System;

public class Pet9 : PetCharacter
{
	private CoolTimeBaseSkill m_makeGiantGoldCoin;
	private CoolTimeBaseSkill m_makeGiantItem;

	public Pet9()
	{
		m_type = Type.Pet9;
		int[] aniIndexs = new int[]{0, 1, 2, 1, 0, 1, 3, 1, 0};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// Starts at 35 and drops 0.5 per level: level 1 gives 35 and level 11 gives 30.
		m_makeGiantItem = new CoolTimeBaseSkill(35f - ((level - 1) * 0.5f), 1f, MakeGiantItem, true, false);
		m_coolTimeBaseSkillList.Add(m_makeGiantItem);

		if (GameManager.Instance.m_isTutorial == true)
			return;

		if (Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch5)
		{
			m_makeGiantGoldCoin = new CoolTimeBaseSkill(120f, 1f, MakeGiantGoldCoin, true, false);
			m_coolTimeBaseSkillList.Add(m_makeGiantGoldCoin);
		}
	}

	public override string GetSpecialSkillToCharacter(PlayerCharacter playerCharacter)
	{
		if(playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch5)
		{
			return LocalizationManager.Instance.GetText("자이언트 골드 코인 생성");
		}
		else
		{
			return base.GetSpecialSkillToCharacter(playerCharacter);
		}
	}

	public void MakeGiantItem()
	{
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600f, 180f, 0f), "ItemAnimation", "giant");
	}

	public void MakeGiantGoldCoin()
	{
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600f, 180f, 0f), "CoinAnimation", "gold_giant");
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
			float time = 35f - ((level - 1) * 0.5f);

			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		}
		else
			return base.GetSkillInfo(value, level);
	}

	public override void RemoveSpecialAbility(PlayerCharacter beforePlayerCharacter)
	{
		// The null check covers the case where Init never created the coin skill, such as a
		// tutorial run or a character other than Ch5.
		if (beforePlayerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch5 && m_makeGiantGoldCoin != null)
		{
			m_coolTimeBaseSkillList.Remove(m_makeGiantGoldCoin);
		}
	}
}
