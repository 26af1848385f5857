/*
 * Pet whose timed skill makes one item picked at random from ten names. Outside the tutorial it
 * also adds 0.01 to GameManager's m_takePersentScore when the player character is Ch10. Init
 * creates the skill and registers it in m_coolTimeBaseSkillList, and GetSkillInfo formats the same
 * level-based value for the description.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pet17 : PetCharacter
{
	private CoolTimeBaseSkill m_makeRandomItem;

	public Pet17()
	{
		m_type = Type.Pet17;
		int[] aniIndexs = new int[]{0, 1, 3, 1, 0, 1, 2, 1, 0};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// Starts at 35 and drops 0.5 per level: level 1 gives 35 and level 11 gives 30.
		m_makeRandomItem = new CoolTimeBaseSkill(35f - ((level - 1) * 0.5f), 1f, MakeRandomItem, true, false);
		m_coolTimeBaseSkillList.Add(m_makeRandomItem);

		if (GameManager.Instance.m_isTutorial == true)
			return;

		if (Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch10)
		{
			GameManager.Instance.m_takePersentScore += 0.01f;
		}
	}

	public override string GetSpecialSkillToCharacter(PlayerCharacter playerCharacter)
	{
		if(playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch10)
		{
			return LocalizationManager.Instance.GetText("획득 점수 1% 증가");
		}
		else
		{
			return base.GetSpecialSkillToCharacter(playerCharacter);
		}
	}

	public void MakeRandomItem()
	{
		// The list is rebuilt on every call, and its count sets the range of the random pick.
		List<string> itemNaemList = new List<string>();
		itemNaemList.Add("big_stamina");
		itemNaemList.Add("magic_coin");
		itemNaemList.Add("magic_food");
		itemNaemList.Add("fast");
		itemNaemList.Add("glitter_coin");
		itemNaemList.Add("glitter_food");
		itemNaemList.Add("giant");
		itemNaemList.Add("magnet");
		itemNaemList.Add("rain");
		itemNaemList.Add("stamina");

		// Unity's integer Random.Range excludes the upper bound, so the index runs from 0 to 9 and
		// each of the ten names is equally likely.
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600f, 180f, 0f), "ItemAnimation", itemNaemList[Random.Range(0, itemNaemList.Count)]);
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
}
