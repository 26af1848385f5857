/// <summary>
/// Jewelry whose Init adds 0.4 plus 0.02 per level to the player character's m_addStaminaPersent,
/// shown as a percentage by GetSkillInfo.
/// </summary>
public class Jew16 : Jewelry
{
	public Jew16()
	{
		m_jewelryType = JewelryType.Jew16;	
	}

	public override void Init()
	{
		// 효과 중복 적용 안됨
		Player.Instance.m_playerCharacter.m_addStaminaPersent += 0.4f + (m_level-1)*0.02f;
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
                // Level 6 shows 40 + 5*2 = 50, matching Init's 0.4 + 5*0.02 = 0.5.
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 40f + (level - 1) * 2f);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
