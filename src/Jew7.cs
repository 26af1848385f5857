/// <summary>
/// Jewelry whose Init adds 150 plus 10 per level to the player character's m_scoreSlideTakePoint,
/// with GetSkillInfo showing the same formula.
/// </summary>
public class Jew7 : Jewelry
{
	public Jew7()
	{
		m_jewelryType = JewelryType.Jew7;	
	}

	public override void Init()
	{
		// 효과 중복 적용 안됨
		Player.Instance.m_playerCharacter.m_scoreSlideTakePoint += 150 + (m_level-1)*10;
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
                // Level 4 shows 150 + 3*10 = 180, matching what Init adds.
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 150 + (level - 1) * 10);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
