/// <summary>
/// Jewelry whose Init adds 0.2 plus 0.01 per level to the player character's
/// m_antiDecreseStaminaPersent; GetSkillInfo shows the value times 100.
/// </summary>
public class Jew17 : Jewelry
{
    public Jew17()
    {
        m_jewelryType = JewelryType.Jew17;
    }

    public override void Init()
    {

			Player.Instance.m_playerCharacter.m_antiDecreseStaminaPersent += 0.2f + (m_level-1)*0.01f;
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
                // Level 11 shows 20 + 10 = 30, matching Init's 0.2 + 10*0.01 = 0.3.
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 20f + (level - 1) * 1f);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
