/*
 * Jewelry whose Init hands the magnet collider a uniform size of 300 plus 10 per level, registered
 * under this instance. Its GetSkillInfo shows that size divided by 100.
 */
using UnityEngine;

public class Jew19 : Jewelry
{
    public Jew19()
    {
        m_jewelryType = JewelryType.Jew19;
    }

    public override void Init()
    {
        // Level 4 gives 300 + 30 = 330, shown as 3.3.
        float magnetSize = 300 + (m_level - 1) * 10;

        Player.Instance.m_magnetCollider.SetMagnetSize(this, new Vector3(magnetSize, magnetSize, magnetSize));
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
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 3f + (level - 1) * 0.1f);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
