/*
 * Pet whose timed skill makes a "stamina" item. Outside the tutorial it raises both GameManager's
 * m_takePersentEXP and m_takePersentCoin by 0.15 when the player character is Ch4.
 * GetSpecialSkillToCharacter returns localized text for that Ch4 bonus and defers to the base
 * class for other characters.
 */
using UnityEngine;

public class Pet8 : PetCharacter
{
	private CoolTimeBaseSkill m_makeSmallStaminaItem;

	public Pet8()
	{
		m_type = Type.Pet8;
		int[] aniIndexs = new int[]{0, 1, 2, 1, 3, 1, 2, 1, 0};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// Starts at 50 and drops 0.5 per level: level 1 gives 50 and level 11 gives 45.
		m_makeSmallStaminaItem = new CoolTimeBaseSkill(50f - ((level - 1) * 0.5f), 1f, MakeSmallStaminaItem, true, false);
		m_coolTimeBaseSkillList.Add(m_makeSmallStaminaItem);

		// The tutorial skips the character bonus but keeps the timed skill registered above.
		if (GameManager.Instance.m_isTutorial == true)
			return;
		
		if (Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch4)
		{
			GameManager.Instance.m_takePersentEXP += 0.15f;
			GameManager.Instance.m_takePersentCoin += 0.15f;
		}
	}

	public override string GetSpecialSkillToCharacter(PlayerCharacter playerCharacter)
	{
		if(playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch4)
		{
			return LocalizationManager.Instance.GetText("정산 시 경험치, 코인 15% 증가");
		}
		else
		{
			return base.GetSpecialSkillToCharacter(playerCharacter);
		}
	}

	public void MakeSmallStaminaItem()
	{
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600f, 180f, 0f), "ItemAnimation", "stamina");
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
			float time = 50f - ((level - 1) * 0.5f);

			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		}
		else
			return base.GetSkillInfo(value, level);
	}
}
