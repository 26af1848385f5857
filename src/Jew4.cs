public class Jew4 : Jewelry
{
	public Jew4()
	{
		m_jewelryType = JewelryType.Jew4;	
	}

	/// <summary>
	/// The coin rate fraction is 0.05 plus 0.005 per further level. Level 3 adds 0.06, which line
	/// 454 shows as 6. It is added, so several copies stack.
	/// </summary>
	public override void Init()
	{
		// 발동시점 : 동전 획득 시 + 마술사펫
		// 효과중복 : O (개수만큼 비율증가(더함))
		
		// 개편 후.
		GameManager.Instance.m_takePersentCoin += 0.05f + (m_level-1)*0.005f;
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
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 5 + (level - 1) * 0.5f);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
