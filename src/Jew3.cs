/// <summary>
/// Jewelry whose Init adds 100 plus 5 per level to the player character's m_scoreGiantTakePoint,
/// and whose GetSkillInfo shows the same amount.
/// </summary>
public class Jew3 : Jewelry
{
    public Jew3()
    {
        m_jewelryType = JewelryType.Jew3;
    }

    public override void Init()
    {
        // 효과 중복 적용 안됨
		Player.Instance.m_playerCharacter.m_scoreGiantTakePoint += 100 +(m_level-1) *5;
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
                // Level 5 shows 100 + 4*5 = 120, the value Init adds to the field.
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 100 + (level - 1) * 5);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
