/*
 * Stamina boost: Use sends a use request only when info exists and the count is positive. OnUse
 * raises both maximum and current stamina by 30, then lists the boost on the bottom panel.
 */
using UnityEngine;

public class Bst0 : Boost
{
    public Bst0()
        : base()
    {
        SetType(Server.BoostData.Type.Bacchus, Server.BoostData.UseType.Shop);
        m_name = LocalizationManager.Instance.GetText("박가슈");
        m_description = LocalizationManager.Instance.GetText("피로 회복제 박가슈를 키티에게 선물하세요! 키티의 체력이 30 더 증가해요");
    }

    public override void Use()
    {
        if (m_boostInfo == null || m_boostInfo.m_boostCount <= 0)
            return;

        ApplicationManager.Instance.m_gameNetClient.RequestBoostUse((short)m_boostType);
    }

    public override void OnUse()
    {
        Player.Instance.m_playerCharacter.m_maxStamina += 30f;
        Player.Instance.m_playerCharacter.m_stamina += 30f;

        base.OnUse();
    }
}
