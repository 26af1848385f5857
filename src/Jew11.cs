/// <summary>
/// Jewelry whose Init raises the player character's m_scoreFastTakePoint and whose GetSkillInfo
/// formats the same level formula for display.
/// </summary>
public class Jew11 : Jewelry
{
	public Jew11()
	{
		m_jewelryType = JewelryType.Jew11;	
	}

	public override void Init()
	{
		// 효과 중복 적용 안됨
		Player.Instance.m_playerCharacter.m_scoreFastTakePoint += 300 + (m_level-1)*80;
	}

	
    public override string GetSkillInfo(int value, int level = 0)
    {
        if (level == 0)
            level = m_level;

        switch (value)
        {
            case 0: // 설명
               return LocalizationManager.Instance.GetJewerlyInfo1(m_jewelryType);

            case 1: // 레벨에 따른 수치
                // Level 3 gives 300 + 2*80 = 460, matching the amount Init adds.
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 300 + (level - 1) * 80);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
