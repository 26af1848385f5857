/*
 * Jewelry with no Init effect whose OnGameStart consumes a one-shot PlayerPrefs flag: it clears
 * the flag and spawns a cash item animation. GetSkillInfo shows 20 plus one per level.
 */
using UnityEngine;

public class Jew12 : Jewelry
{
    public Jew12()
    {
        m_jewelryType = JewelryType.Jew12;
    }

    public override void Init()
    {
        // 항상 적용
    }

    public override void OnGameStart()
    {
        // 왕관 획득 + n캐쉬
        if (PlayerPrefs.GetInt("JEW_TAKE_CASH", 0) == 1)
        {
            // Clearing the flag before spawning means the animation plays once per time the flag
            // is set, not on every later game start.
            PlayerPrefs.SetInt("JEW_TAKE_CASH", 0);
            
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, "ItemAnimation", "cash", new Vector3(700.0f, 180.0f, - 0.01f));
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
                return string.Format(LocalizationManager.Instance.GetJewerlyInfo2(m_jewelryType), 20 + (level - 1) * 1);
            default:
                return base.GetSkillInfo(value, level);
        }
    }
}
