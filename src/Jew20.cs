/// <summary>
/// Jewelry whose Init shortens the current pet's cooldown skills by 0.03 plus 0.005 per level and
/// resets each skill's current delay to the new base.
/// </summary>
public class Jew20 : Jewelry
{
    public Jew20()
    {
        m_jewelryType = JewelryType.Jew20;
    }

    public override void Init()
    {


        foreach (CoolTimeBaseSkill skill in GameManager.Instance.m_pet.GetCoolTimeSkill())
    		{
    			// The base is multiplied in place, so repeated calls compound; level 3 scales a
    			// 10-second base by 0.96 to 9.6.
    			skill.m_baseDelayTime *= 1 - (0.03f + (m_level-1)*0.005f);
        
                skill.m_delayTIme = skill.m_baseDelayTime;
            }
        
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
