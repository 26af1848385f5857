/*
 * Use sends a use request only when info exists and the count is positive. OnUse adds 0.1 to
 * m_takePersentCoin, so two uses add 0.2, then lists the boost on the bottom panel.
 */
using UnityEngine;

public class Bst5 : Boost
{
    public Bst5()
        : base()
    {
        SetType(Server.BoostData.Type.StandardOfCoin, Server.BoostData.UseType.Shop);
        m_name = LocalizationManager.Instance.GetText("코인의 정석");
        m_description = LocalizationManager.Instance.GetText("코인이 부족해서 너무 힘들다고요? 획득하는 코인이 10% 증가해요");
    }

    public override void Use()
    {
        if (m_boostInfo == null || m_boostInfo.m_boostCount <= 0)
            return;

        ApplicationManager.Instance.m_gameNetClient.RequestBoostUse((short)m_boostType);
    }

    public override void OnUse()
    {
		GameManager.Instance.m_takePersentCoin += 0.1f;

        base.OnUse();
    }
}
