/*
 * Use sends a use request only when info exists and the count is positive. OnUse adds 0.1 to
 * m_takePersentScore, so two uses add 0.2, then lists the boost on the bottom panel.
 */
using UnityEngine;

public class Bst4 : Boost
{
    public Bst4()
        : base()
    {
        SetType(Server.BoostData.Type.StandardOfPoint, Server.BoostData.UseType.Shop);
        m_name = LocalizationManager.Instance.GetText("점수의 정석");
        m_description = LocalizationManager.Instance.GetText("친구를 이기고 싶은가요? 획득하는 점수가 10% 증가해요");
    }

    public override void Use()
    {
        if (m_boostInfo == null || m_boostInfo.m_boostCount <= 0)
            return;

        ApplicationManager.Instance.m_gameNetClient.RequestBoostUse((short)m_boostType);
    }

    public override void OnUse()
    {
		GameManager.Instance.m_takePersentScore += 0.1f;

        base.OnUse();
    }
}
