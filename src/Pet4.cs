/*
 * Pet whose timed skill makes a "fast" item. Outside the tutorial it also adds 1 to the player
 * character's m_effectFastRunAddSpeed when that character is Ch2. Init registers both the skill
 * and the bonus, and RemoveSpecialAbility subtracts the same 1 when the previous character was
 * Ch2.
 */
using UnityEngine;

public class Pet4 : PetCharacter
{
	private CoolTimeBaseSkill m_skillMakeItem;

	public Pet4()
	{
		m_type = Type.Pet4;
		int[] aniIndexs = new int[]{0, 1, 2, 3, 0, 4, 2, 3, 0};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// Starts at 55 and drops 0.5 per level: level 1 gives 55 and level 11 gives 50.
		m_skillMakeItem = new CoolTimeBaseSkill(55f - ((level - 1) * 0.5f), 1f, MakeFastRunTime, true, false);
		m_coolTimeBaseSkillList.Add(m_skillMakeItem);

		if (GameManager.Instance.m_isTutorial == true)
			return;

		if (Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch2)
		{
			Player.Instance.m_playerCharacter.m_effectFastRunAddSpeed += 1;
		}
	}

	public override string GetSpecialSkillToCharacter(PlayerCharacter playerCharacter)
	{
		if(playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch2)
		{
			return LocalizationManager.Instance.GetText("질주 속도 X2");
		}
		else
		{
			return base.GetSpecialSkillToCharacter(playerCharacter);
		}
	}

	public void MakeFastRunTime()
	{
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600f, 180f, 0f), "ItemAnimation", "fast");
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

	public override void RemoveSpecialAbility(PlayerCharacter beforePlayerCharacter)
	{
		if (beforePlayerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch2)
		{
			// Undoes Init's += 1 on Player.Instance.m_playerCharacter, keyed on the outgoing
			// character's type.
			Player.Instance.m_playerCharacter.m_effectFastRunAddSpeed -= 1;
		}
	}
}
