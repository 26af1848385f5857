/*
 * Pet whose timed skill makes a "big_stamina" item. Init also boosts some player characters
 * directly: Ch12 gets 2% more maximum stamina and Ch6 gets 0.01 more game speed.
 */
using UnityEngine;

public class Pet20 : PetCharacter
{
	private CoolTimeBaseSkill m_makeBigStaminaItem;

	public Pet20()
	{
		m_type = Type.Pet20;
		int[] aniIndexs = new int[]{0, 1, 2, 3, 0, 1, 2, 3};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// Starts at 70 and drops 0.5 per level, matching GetSkillInfo(1): m_level 1 gives 70 and
		// m_level 9 gives 66.
		m_makeBigStaminaItem = new CoolTimeBaseSkill(70f - ((float)(m_level - 1) * 0.5f), 1f, MakeFood, true, false);
		m_coolTimeBaseSkillList.Add(m_makeBigStaminaItem);

		if (Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch12)
		{
			Player.Instance.m_playerCharacter.m_maxStamina *= 1.02f;
			// Stamina is refilled to the new maximum, so a maximum of 100 becomes 102 and current
			// stamina becomes 102 as well.
			Player.Instance.m_playerCharacter.m_stamina = Player.Instance.m_playerCharacter.m_maxStamina;
		}

		if (Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch6)
		{
			Player.Instance.m_playerCharacter.m_addGameSpeed += 0.01f;
		}
	}

	public void MakeFood()
	{
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600f, 180f, 0f), "ItemAnimation", "big_stamina");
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
			float time = 70f - ((float)(level - 1) * 0.5f);

			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		}
		else
			return base.GetSkillInfo(value, level);
	}
}
