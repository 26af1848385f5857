using UnityEngine;

/// <summary>
/// Runner with no ability of its own: the code shows none for it (only pet pairings). Its stamina
/// table and animation data are not in the code either, so they are Ch9's.
/// </summary>
public class Ch1 : PlayerCharacter
{
	public Ch1()
	{
		m_characterType = PlayerCharacter.CharacterType.Ch1;
		
		int[] stamina = new int[]{130, 133, 137, 141, 145, 149, 153, 157, 161, 165};
		SetStaminaList( stamina );
		
		int[] animationTable = new int[]{0, 3,0,3,0,5, 6,7,8,9,8,9,8,10,11,12,13,14,0,16,17,16,17,16};
		float[] timingTable = new float[]{0.3f, 0.1f, 0.2f, 0.2f, 0.3f, 0.4f, 0.3f, 0.1f, 0.3f, 0.2f, 0.1f, 0.3f, 0.4f, 0.4f, 0.1f, 0.1f, 0.3f, 0.3f, 0.3f, 0.2f, 0.1f, 0.2f, 0.1f, 0.4f};
		
		m_aniData= new MNGUIAnimationData( m_characterType.ToString(), animationTable, timingTable);
	}
}
