/// <summary>
/// Jewelry whose Init adds 90 plus 5 per level to the player character's m_scoreMagnetTakePoint,
/// shown by GetSkillInfo with the same formula.
/// </summary>
public class Jew5 : Jewelry
{
    public Jew5()
    {
        m_jewelryType = JewelryType.Jew5;
    }

    public override void Init()
    {
        // 효과 중복 적용 안됨
		Player.Instance.m_playerCharacter.m_scoreMagnetTakePoint += 90 +(m_level-1) *5;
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
                // Level 3 shows 90 + 2*5 = 100, the amount Init adds to the field.
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 90 + (level-1)*5);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
