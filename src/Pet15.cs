/*
 * Defines a pet with up to two cooldown skills, each queuing an item for PetMove to fly to and
 * drop. One skill exists at every level; the other, for a Ch7 player outside the tutorial, makes a
 * magnet every 50 seconds. RemoveSpecialAbility removes the magnet skill from the list while Ch7
 * is equipped. GetSkillInfo reports the level-based cooldown.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pet15 : PetCharacter
{
	/// <summary>
	/// Stays null unless Ch7 was equipped at Init. It is kept so RemoveSpecialAbility can remove
	/// this exact skill from the list.
	/// </summary>
	CoolTimeBaseSkill m_makeMagnetItem;
	CoolTimeBaseSkill m_makeAngelNeedItem;
	
	public Pet15()
	{
		m_type = Type.Pet15;
		
		int[] frames = new int[]{0, 1, 2, 0, 3, 2, 0};
		float[] frameSeconds = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		
		m_aniData = new MNGUIAnimationData(m_type.ToString(), frames, frameSeconds, -1f);
	}
	
	public override void Init (int level)
	{
		base.Init (level);
		// Level 1 waits 30 seconds between uses, and level 5 waits 28.
		m_makeAngelNeedItem = new CoolTimeBaseSkill(30f - ((level - 1) * 0.5f), 1f, MakeAngelNeedItem, true);
		m_coolTimeBaseSkillList.Add(m_makeAngelNeedItem);
		
		if(GameManager.Instance.m_isTutorial)
		{
			return;
		}
		
		if(Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch7)
		{
			// The magnet interval is fixed at 50 seconds and does not scale with level.
			m_makeMagnetItem = new CoolTimeBaseSkill(50f, 1f, MakeMagnetItem, true);
			m_coolTimeBaseSkillList.Add(m_makeMagnetItem);
		}
	}
	
	public override string GetSpecialSkillToCharacter(PlayerCharacter playerCharacter)
	{
		if(playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch7)
		{
			return LocalizationManager.Instance.GetText("50초마다 자석 생성");
		}
		else
		{
			return base.GetSpecialSkillToCharacter(playerCharacter);
		}
	}
	
	public void MakeMagnetItem()
	{
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600, 180, 0), "ItemAnimation", "magnet");
	}
	
	public void MakeAngelNeedItem()
	{
		// The item clip is "b_" followed by the fever font clip name at the index that
		// GetRandomFeverFont picks for the current player character.
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600, 180, 0), "ItemAnimation", string.Format("b_{0}", MEat.m_feverFontClipName[Player.Instance.m_playerCharacter.GetRandomFeverFont()]));
	}
	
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
			float time = 30f - ((level - 1) * 0.5f);
			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		default:
			return base.GetSkillInfo (value, level);
		}
	}
	
	public override void RemoveSpecialAbility (PlayerCharacter beforePlayerCharacter)
	{
		if(Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch7)
		{
			m_coolTimeBaseSkillList.Remove(m_makeMagnetItem);
		}
	}
}
