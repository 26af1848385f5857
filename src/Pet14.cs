/*
 * Defines a pet that adds a level-scaled Reviver to GameManager on every Init, including during
 * the tutorial. Outside the tutorial it also gives a Ch8 player an extra 0.05 stamina-drain
 * reduction, which RemoveSpecialAbility subtracts again.
 */
using UnityEngine;

public class Pet14 : PetCharacter
{
	public Pet14()
	{
		m_type = Type.Pet14;
		
		int[] frames = new int[]{0, 1, 2, 1, 0, 1, 2, 1, 0};
		float[] frameSeconds = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		
		m_aniData = new MNGUIAnimationData(m_type.ToString(), frames, frameSeconds, -1f);
	}
	
	public override void Init (int level)
	{
		base.Init (level);
		// The first argument grows by 0.01 per level, so level 4 passes 0.3 + 3 × 0.01 = 0.33, and
		// GetSkillInfo shows 33.
		GameManager.Instance.AddReviver(new Reviver(0.3f + ((m_level - 1) * 0.01f), 0));
		
		if(GameManager.Instance.m_isTutorial)
		{
			return;
		}
		
		if(Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch8)
		{
			// Adds to the field's current value rather than replacing it.
			Player.Instance.m_playerCharacter.m_antiDecreseStaminaPersent += 0.05f;
		}
	}
	
	public override string GetSpecialSkillToCharacter(PlayerCharacter playerCharacter)
	{
		if(playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch8)
		{
			return LocalizationManager.Instance.GetText("체력 소모 5% 감소");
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
			float per = 30 + (level - 1) * 1;
			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), per);
		default:
			return base.GetSkillInfo (value, level);
		}
	}
	
	public override void RemoveSpecialAbility (PlayerCharacter beforePlayerCharacter)
	{
		// Checks the character Player.Instance currently holds; when that is Ch8, the 0.05 added
		// in Init is taken back.
		if(Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch8)
		{
			Player.Instance.m_playerCharacter.m_antiDecreseStaminaPersent -= 0.05f;
		}
	}
}
