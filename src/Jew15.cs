/// <summary>
/// Jewelry with no Init effect that adds 150 plus 5 per level to the score through GameManager
/// every time OnJump is called.
/// </summary>
public class Jew15 : Jewelry
{

    public Jew15()
    {
        m_jewelryType = JewelryType.Jew15;
    }

    public override void Init()
    {

    }

	public override void OnJump()
	{
		// Level 3 gives 150 + 2*5 = 160 points per jump, and GetSkillInfo shows the same formula.
		long score = 150 + (m_level-1)*5;
		GameManager.Instance.OnAddScore(score);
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
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType),150+(level-1)*5);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
