/// <summary>
/// Jewelry whose Init lowers the player character's m_addGameSpeed by 0.03 plus 0.005 per level,
/// with GetSkillInfo showing that reduction as a percentage.
/// </summary>
public class Jew18 : Jewelry
{
    public Jew18()
    {
        m_jewelryType = JewelryType.Jew18;
    }

    public override void Init()
    {

		// This subtracts rather than adds; level 3 takes off 0.03 + 2*0.005 = 0.04.
		Player.Instance.m_playerCharacter.m_addGameSpeed -= 0.03f + (m_level-1)*0.005f;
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
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 3f + (level - 1) * 0.5f);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
