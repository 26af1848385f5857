/// <summary>
/// Jewelry whose Init adds extra jumps to the player character's m_maxJumpCount, one per level,
/// with GetSkillInfo showing the same count.
/// </summary>
public class Jew13 : Jewelry
{

    public Jew13()
    {
        m_jewelryType = JewelryType.Jew13;
    }

    public override void Init()
    {
        // 효과 중복 적용 안됨
		Player.Instance.m_playerCharacter.m_maxJumpCount += 1 + (m_level-1)*1;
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
                // Level 4 shows 1 + 3*1 = 4, the same number Init adds to the jump count.
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 1 + (level - 1) * 1);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
