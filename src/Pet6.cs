/*
 * Pet whose timed skill makes a "glitter_coin" item. Outside the tutorial it gives a Ch3 player
 * character 10 more maximum and current stamina. Init builds the skill from m_level and registers
 * it, and GetSpecialSkillToCharacter returns localized text for the Ch3 bonus or the base text
 * otherwise.
 */
using UnityEngine;

public class Pet6 : PetCharacter
{
	private CoolTimeBaseSkill m_makeCoinMagicSilverCoin;

	public Pet6()
	{
		m_type = Type.Pet6;
		int[] aniIndexs = new int[]{0, 1, 0, 1, 0, 1, 0, 1, 0};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// Starts at 45 and drops 0.5 per level: level 1 gives 45 and level 7 gives 42.
		m_makeCoinMagicSilverCoin = new CoolTimeBaseSkill(45f - ((float)(m_level - 1) * 0.5f), 1f, MakeCoinMagicSilverCoinItem, true, false);
		m_coolTimeBaseSkillList.Add(m_makeCoinMagicSilverCoin);

		if (GameManager.Instance.m_isTutorial == true)
			return;

		if (Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch3)
		{
			// The cap and the current value both rise by 10, so a full 100 stays full at 110.
			Player.Instance.m_playerCharacter.m_maxStamina += 10f;
			Player.Instance.m_playerCharacter.m_stamina += 10f;
		}
	}

	public override string GetSpecialSkillToCharacter(PlayerCharacter playerCharacter)
	{
		if(playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch3)
		{
			return LocalizationManager.Instance.GetText("키티 체력 +10 증가");
		}
		else
		{
			return base.GetSpecialSkillToCharacter(playerCharacter);
		}
	}

	public void MakeCoinMagicSilverCoinItem()
	{
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600f, 180f, 0f), "ItemAnimation", "glitter_coin");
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
			float time = 45f - ((float)(level - 1) * 0.5f);

			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		}
		else
			return base.GetSkillInfo(value, level);
	}
}
