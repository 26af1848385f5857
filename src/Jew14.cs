/// <summary>
/// Jewelry whose Init adds 0.3 plus 0.01 per level to the player character's
/// m_effectFastRunAddSpeed; GetSkillInfo shows that value scaled by 100.
/// </summary>
public class Jew14 : Jewelry
{
	public Jew14()
	{
		m_jewelryType = JewelryType.Jew14;	
	}

    public override void Init()
    {
        // 효과 중복 적용 안됨
		Player.Instance.m_playerCharacter.m_effectFastRunAddSpeed += 0.3f + (m_level-1)*0.01f;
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
                // This is the percent form of Init's amount: level 5 gives 30 + 4 = 34, for 0.34
                // added.
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 30f + (level - 1) * 1f);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
