/*
 * Defines a pet with a cooldown skill that queues a giant silver coin for PetMove to drop, plus a
 * character-specific bonus. Outside the tutorial, when the player uses Ch0 or Ch1, the run begins
 * with three seconds of Player.OnFast once the start animation ends. GetSpecialSkillToCharacter
 * describes that bonus for the same two characters, and GetSkillInfo reports the cooldown.
 */
using UnityEngine;

public class Pet1 : PetCharacter
{
	CoolTimeBaseSkill m_makeGiantSilverCoinSkill;
	
	public Pet1()
	{
		m_type = Type.Pet1;
		
		int[] frames = new int[]{0, 1, 3, 1, 0, 1, 2, 1, 0};
		float[] frameSeconds = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		
		m_aniData = new MNGUIAnimationData(m_type.ToString(), frames, frameSeconds, -1f);
	}
	
	public override void Init (int level)
	{
		base.Init (level);
		// Uses the level argument, which base.Init has just stored in m_level, so level 3 waits 20
		// - 2 × 0.5 = 19 seconds.
		m_makeGiantSilverCoinSkill = new CoolTimeBaseSkill(20f - ((level - 1) * 0.5f), 1f, MakeGiantSilverCoin, true);
		m_coolTimeBaseSkillList.Add(m_makeGiantSilverCoinSkill);
	}
	
	public override void OnEndStartAni ()
	{
		if(GameManager.Instance.m_isTutorial)
		{
			return;
		}
		
		// The bonus depends on the character equipped at the moment the start animation ends, not
		// at Init.
		if(Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch0 || Player.Instance.m_playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch1)
		{
			Player.Instance.OnFast(3f);
		}
	}
	
	public override string GetSpecialSkillToCharacter(PlayerCharacter playerCharacter)
	{
		if(playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch0 || playerCharacter.m_characterType == PlayerCharacter.CharacterType.Ch1)
		{
			return LocalizationManager.Instance.GetText("게임 시작 시 3초간 자동 질주");
		}
		else
		{
			// Every other character falls through to the base, which returns null, meaning no
			// bonus text.
			return base.GetSpecialSkillToCharacter(playerCharacter);
		}
	}
	
	public void MakeGiantSilverCoin()
	{
		GameManager.Instance.m_pet.GetComponent<PetMove>().SetMakeItemTarget(new Vector3(600, 180, 0), "CoinAnimation", "silver_giant");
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
			float time = 20f - ((level - 1) * 0.5f);
			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		default:
			return base.GetSkillInfo (value, level);
		}
	}
}
