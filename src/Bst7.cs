/*
 * In-game boost: Use sends a use request only when info exists and the count is positive. OnUse
 * calls OnFastBoost and skips the bottom-panel listing done by the base class.
 */
using UnityEngine;

public class Bst7 : Boost
{
    public Bst7()
        : base()
    {
        SetType(Server.BoostData.Type.SuperSpeedRun, Server.BoostData.UseType.InGame);
        m_name = LocalizationManager.Instance.GetText("초광속질주");
        m_description = LocalizationManager.Instance.GetText("한번 달리면 멈출수가 없어요");
    }

    public override void Use()
    {
        if (m_boostInfo == null || m_boostInfo.m_boostCount <= 0)
            return;

        ApplicationManager.Instance.m_gameNetClient.RequestBoostUse((short)m_boostType);
    }

    public override void OnUse()
    {
        GameManager.Instance.OnFastBoost();
    }
}
