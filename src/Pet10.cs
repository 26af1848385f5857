/*
 * Defines a pet with no cooldown skill: each time a fever starts, it makes the player giant for a
 * time that grows with level. GetSkillInfo shows that duration.
 */
using UnityEngine;

public class Pet10 : PetCharacter
{
	public Pet10()
	{
		m_type = Type.Pet10;
		
		int[] frames = new int[]{0, 1, 2, 3, 4, 0};
		float[] frameSeconds = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		
		m_aniData = new MNGUIAnimationData(m_type.ToString(), frames, frameSeconds, -1f);
	}
	
	public override void Init (int level)
	{
		base.Init (level);
	}
	
	public override void OnEnterFever ()
	{
		// The duration is 5 seconds plus half a second per level above 1, so level 5 gives 5 + 4 ×
		// 0.5 = 7 seconds.
		Player.Instance.OnGiant(5f + (m_level - 1) * 0.5f);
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
			float time = 5f + (level - 1) * 0.5f;
			return string.Format(LocalizationManager.Instance.GetPetInfo2(m_type), time);
		default:
			return base.GetSkillInfo (value, level);
		}
	}
}
