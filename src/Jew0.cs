/*
 * A jewelry that adds score on every double jump. The bonus grows with level, and the same formula
 * fills in its skill text.
 */
using UnityEngine;

public class Jew0 : Jewelry
{
	public Jew0()
	{
		m_jewelryType = JewelryType.Jew0;
	}
	
	public override void OnDoubleJump()
	{
		// Level 1 gives 10 points and level 5 gives 18.
		long scoreBonus = 10 + ( m_level - 1)  * 2; 
		GameManager.Instance.OnAddScore( scoreBonus );
	}
	
	public override string GetSkillInfo( int value , int level = 0 )
	{
		string result = null;
		// A level of 0 means this jewelry's own level. Value 0 returns the plain description, 1
		// returns the formatted bonus, and any other value falls back to the base text.
		if( level == 0 )
		{
			level = m_level;
		}
		
		switch( value )
		{
		case 0 :
			result = LocalizationManager.Instance.GetJewerlyInfo1(  m_jewelryType );
			break;
		case 1:
			result = string.Format( LocalizationManager.Instance.GetJewerlyInfo2(  m_jewelryType ),  (10 + ( level - 1)  * 2 ) );
			break;
		default:
			result= base.GetSkillInfo (value, level );
			break;
		}

	
		return result;
	}
}
