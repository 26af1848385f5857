/// <summary>
/// Jewelry whose Init raises GameManager's experience and coin take rates, and whose GetSkillInfo
/// passes both amounts as percentages to one format string.
/// </summary>
public class Jew8 : Jewelry
{
    public Jew8()
    {
        m_jewelryType = JewelryType.Jew8;
    }

    public override void Init()
    {
        // 효과 중복 적용 안됨
        // 개편 후
		GameManager.Instance.m_takePersentEXP += 0.02f + (m_level-1)*0.005f;
		GameManager.Instance.m_takePersentCoin += 0.03f + (m_level-1)*0.005f;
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
                // Two arguments fill two placeholders; level 3 shows 3 and 4, matching Init's 0.03
                // and 0.04.
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 2+(level-1)*0.5f, 3 + (level - 1) * 0.5f);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
