/// <summary>
/// Jewelry with no Init override that grants 5 plus 3 coins per level through GameManager each time
/// OnGameStart runs; GetSkillInfo shows the same amount.
/// </summary>
public class Jew2 : Jewelry
{
    public Jew2()
    {
        m_jewelryType = JewelryType.Jew2;
    }

    public override void OnGameStart()
    {
        // Level 4 gives 5 + 3*3 = 14 coins at each game start.
        long addCoin = 5 + (m_level-1)*3;

        GameManager.Instance.OnAddCoin(addCoin);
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
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 5+(level-1)*3);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
