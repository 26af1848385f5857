/*
 * A jewelry that raises stamina at game start by a level-based amount. Its skill text shows the
 * same number.
 */
using UnityEngine;

public class Jew1 : Jewelry
{
	public Jew1()
	{
		m_jewelryType = JewelryType.Jew1;
	}

	public override void OnGameStart()
	{
		 // 부담덜기10 게임 시작할 때 마다 기본	스태미나량 10+( ( 부담덜기 레벨 -1 ) * 2 ) 만큼 늘어남

		float staminaBonus = 10 + ( m_level -1 ) * 2 ;
		// The bonus is added to both maximum and current stamina. Level 4 adds 16 to each.
		Player.Instance.m_playerCharacter.m_maxStamina += staminaBonus;
		Player.Instance.m_playerCharacter.m_stamina +=  staminaBonus;

	}
	
	public override string GetSkillInfo( int value, int level = 0 )
	{
		string result = null;

		if( level == 0 )
		{
			// A level of 0 means this jewelry's own level. Value 1 formats the same 10 plus
			// 2-per-level number used in OnGameStart.
			level = m_level;
		}


		switch( value )
		{
		case 0 :
			result = LocalizationManager.Instance.GetJewerlyInfo1(  m_jewelryType);
			break;
		case 1:
			result = string.Format( LocalizationManager.Instance.GetJewerlyInfo2(  m_jewelryType ) , (10 + ( level - 1)  * 2 ));
			break;
		default:
			result = base.GetSkillInfo (value, level );
			break;
		}

		

		return result;
	}
}
