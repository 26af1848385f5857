/*
 * Use sends a use request only when info exists and the count is positive. OnUse adds 3 seconds
 * through AddItemTime, then lists the boost on the bottom panel.
 */
using UnityEngine;

public class Bst1 : Boost
{
    public Bst1()
        : base()
    {
        SetType(Server.BoostData.Type.SpringWatch, Server.BoostData.UseType.Shop);
        m_name = LocalizationManager.Instance.GetText("태엽시계");
        m_description = LocalizationManager.Instance.GetText("태엽 시계를 돌려주면 키티가 획득하는 아이템 지속 시간이 3초 더 증가해요");
    }

    public override void Use()
    {
        if (m_boostInfo == null || m_boostInfo.m_boostCount <= 0)
            return;

        ApplicationManager.Instance.m_gameNetClient.RequestBoostUse((short)m_boostType);
    }

    public override void OnUse()
    {
        Player.Instance.m_playerCharacter.AddItemTime(3f);

        base.OnUse();
    }
}
