/*
 * Use sends a use request only when info exists and the count is positive. OnUse adds 2 to
 * m_takePersentEXP, so two uses add 4, then lists the boost on the bottom panel.
 */
using UnityEngine;

public class Bst2 : Boost
{
    public Bst2()
        : base()
    {
        SetType(Server.BoostData.Type.Milk200ml, Server.BoostData.UseType.Shop);
        m_name = LocalizationManager.Instance.GetText("200ml 우유");
        m_description = LocalizationManager.Instance.GetText("남들보다 더 빠르게 성장하고 싶으면 획득하는 경험치가 2배 증가해요");
    }

    public override void Use()
    {
        if (m_boostInfo == null || m_boostInfo.m_boostCount <= 0)
            return;

        ApplicationManager.Instance.m_gameNetClient.RequestBoostUse((short)m_boostType);
    }

    public override void OnUse()
    {
		GameManager.Instance.m_takePersentEXP += 2f;

        base.OnUse();
    }
}
