/*
 * Defines a pet that raises GameManager's shared EXP and coin bonus rates on Init. Outside the
 * tutorial, with a Ch6 player, it also registers a reviver tied to the forest background.
 * RemoveSpecialAbility takes that reviver out of GameManager's list when the previous character
 * was Ch6.
 */
using UnityEngine;

public class Pet11 : PetCharacter
{
	/// <summary>
	/// Keeps the instance so that RemoveSpecialAbility can remove the same Reviver that Init added.
	/// </summary>
	Reviver m_specialAbility;
	
	public Pet11()
	{
		m_type = Type.Pet11;
		
		int[] frames = new int[]{0, 1, 2, 3, 0, 1, 2, 3, 0};
		float[] frameSeconds = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		
		m_aniData = new MNGUIAnimationData(m_type.ToString(), frames, frameSeconds, -1f);
	}
	
	public override void Init (int level)
	{
		base.Init (level);
		// The bonus is added to the GameManager totals rather than assigned, and it runs before
		// the tutorial check, so it also applies in the tutorial. Level 3 adds 0.15 + 2 × 0.02 =
		// 0.19 to each rate.
		GameManager.Instance.m_takePersentEXP += 0.15f + (level - 1) * 0.02f;
		GameManager.Instance.m_takePersentCoin += 0.15f + (level - 1) * 0.02f;
		
		if(GameManager.Instance.m_isTutorial)
		{
			return;
		}
		
		if(Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch6)
		{
			m_specialAbility = new Reviver(0.3f, 0, BackgroundManager.BackgroundName.FOREST);
			GameManager.Instance.AddReviver(m_specialAbility);
		}
	}
	
	public override string GetSpecialSkillToCharacter(PlayerCharacter playerCharacter)
	{
		if(playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch6)
		{
			return LocalizationManager.Instance.GetText("낭만의 숲에서 체력 30% 부활 1회");
		}
		else
		{
			return base.GetSpecialSkillToCharacter(playerCharacter);
		}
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
			// Shown as a whole percent: level 3 gives 19, matching the 0.19 added in Init.
			float per = 15 + (level - 1) * 2;
			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), per);
		default:
			return base.GetSkillInfo (value, level);
		}
	}
	
	public override void RemoveSpecialAbility(PlayerCharacter beforePlayerCharacter)
	{
		if(beforePlayerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch6)
		{
			GameManager.Instance.m_reviverList.Remove(m_specialAbility);
		}
	}
}
