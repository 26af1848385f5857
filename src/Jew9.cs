/// <summary>
/// Jewelry whose Init extends the player character's item time through AddItemTime by 1 plus 0.3
/// per level, with GetSkillInfo showing the same figure.
/// </summary>
public class Jew9 : Jewelry
{
    public Jew9()
    {
        m_jewelryType = JewelryType.Jew9;
    }

    public override void Init()
    {
		// 개편 후 무적 타임 + 1초.
        Player.Instance.m_playerCharacter.AddItemTime(1f + (m_level - 1) * 0.3f);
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
                // Level 5 shows 1 + 4*0.3 = 2.2, the value passed to AddItemTime.
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 1f + (level - 1) * 0.3f);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
