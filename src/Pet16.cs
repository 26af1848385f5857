/*
 * Pet that periodically asks the shared pet's PetMove to produce a "fever" item, and outside the
 * tutorial gives a Ch9 player character an extra 0.1 on m_antiCrashDamagePersent. Init builds the
 * timed skill and registers it in m_coolTimeBaseSkillList. GetSkillInfo repeats the same level
 * formula for display, and RemoveSpecialAbility subtracts the 0.1 that Init added.
 */
using UnityEngine;

public class Pet16 : PetCharacter
{
	private CoolTimeBaseSkill m_makeFeverItem;

	public Pet16()
	{
		m_type = Type.Pet16;
		int[] aniIndexs = new int[]{3, 1, 2, 1, 0, 1, 2, 1, 0};
		float[] aniTimes = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		m_aniData = new MNGUIAnimationData(m_type.ToString(), aniIndexs, aniTimes, -1f);
	}

	public override void Init(int level)
	{
		base.Init(level);

		// The first argument falls by 0.5 per level from 50: level 1 gives 50 and level 21 gives
		// 40. GetSkillInfo(1) repeats this formula, so the two must change together.
		m_makeFeverItem = new CoolTimeBaseSkill(50f - ((level - 1) * 0.5f), 1f, MakeFeverItem, true, false);
		m_coolTimeBaseSkillList.Add(m_makeFeverItem);

		if (GameManager.Instance.m_isTutorial == true)
			return;

		if (Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch9)
		{
			Player.Instance.m_playerCharacter.m_antiCrashDamagePersent += 0.1f;
		}
	}

	public override string GetSpecialSkillToCharacter(PlayerCharacter playerCharacter)
	{
		if(playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch9)
		{
			return LocalizationManager.Instance.GetText("충돌 데미지 10% 감소");
		}
		else
		{
			return base.GetSpecialSkillToCharacter(playerCharacter);
		}
	}

	public void MakeFeverItem()
	{
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600f, 180f, 0f), "ItemAnimation", "fever");
	}

	public override string GetSkillInfo(int value, int level = 0)
	{
		// A level of 0 means this pet's own m_level is used.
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

	public override void RemoveSpecialAbility(PlayerCharacter beforePlayerCharacter)
	{
		if (Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch9)
		{
			Player.Instance.m_playerCharacter.m_antiCrashDamagePersent -= 0.1f;
		}
	}
}
