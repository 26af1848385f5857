/*
 * A jewelry that raises the stamina fraction a relay character starts with. Its skill text shows
 * that fraction as a percentage.
 */
using UnityEngine;

public class Jew10 : Jewelry
{
	public Jew10()
	{
		m_jewelryType = JewelryType.Jew10;
	}

	public override void Init()
	{
		// Adds 0.3 plus 0.03 per level above 1, so level 5 adds 0.42. It adds rather than assigns,
		// so each Init call raises the value again.
		Player.Instance.m_playerCharacter.m_addRelyStaminaPercent += 0.3f +( (m_level -1) * 0.03f );
	}
	
	public override string GetSkillInfo( int value, int level =0 )
	{
		string result = null;
		
		if( level == 0 )
		{
			level = m_level;
		}
		
		
		switch( value )
		{
		case 0 :
			result = LocalizationManager.Instance.GetJewerlyInfo1(  m_jewelryType);
			break;
		case 1:
			// Shows the Init fraction times 100; level 5 gives 42.
			result = string.Format( LocalizationManager.Instance.GetJewerlyInfo2(  m_jewelryType ) , 30 + ( ( level - 1)  * 3 ) );
			break;
		default:
			result = base.GetSkillInfo (value, level );
			break;
		}
		return result;
	}
}
