/*
 * Defines a passive character that lengthens the fast-run effect by 0.5 seconds plus 0.2 per level
 * above 1 (2.3 at level 10) and adds 450 to the fast score, with stamina and animation tables set
 * in the constructor.
 */
using UnityEngine;

public class Ch9 : PlayerCharacter
{
	
	public Ch9()
	{
		m_characterType = PlayerCharacter.CharacterType.Ch9;
		
		int[] stamina = new int[]{130, 133, 137, 141, 145, 149, 153, 157, 161, 165};
		SetStaminaList( stamina );
		
		int[] animationTable = new int[]{0, 3,0,3,0,5, 6,7,8,9,8,9,8,10,11,12,13,14,0,16,17,16,17,16};
		float[] timingTable = new float[]{0.3f, 0.1f, 0.2f, 0.2f, 0.3f, 0.4f, 0.3f, 0.1f, 0.3f, 0.2f, 0.1f, 0.3f, 0.4f, 0.4f, 0.1f, 0.1f, 0.3f, 0.3f, 0.3f, 0.2f, 0.1f, 0.2f, 0.1f, 0.4f};
		
		m_aniData= new MNGUIAnimationData( m_characterType.ToString(), animationTable, timingTable);
	}
	public override void InitBasicState ()
	{
		base.InitBasicState();		
		
		m_effectFastRunTime += 0.5f + (m_level-1)*0.2f;		
		m_scoreFastTakePoint += 450;	
	}
	
	public override string GetSkillInfo(int level = 0)
	{
		if( level == 0 ){
			level = m_level;
		}
		return string.Format(LocalizationManager.Instance.GetCharacterInfo(m_characterType),  0.5 + (level-1)*0.2);
	}
	
	public override void OnRemoveAbility ()
	{		
		// Subtracts exactly what InitBasicState added, so m_level must not change between the two
		// calls.
		m_effectFastRunTime -= 0.5f + (m_level-1)*0.2f;		
		m_scoreFastTakePoint -= 450;	
	}
}
