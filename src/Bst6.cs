/*
 * In-game boost whose Use checks only that info exists, not the count, and sends an asynchronous
 * request with a default RequestInfo. OnUse calls OnUseRely and does not list the boost on the
 * bottom panel.
 */
using UnityEngine;

public class Bst6 : Boost
{
    public Bst6()
        : base()
    {
        SetType(Server.BoostData.Type.RunningMan, Server.BoostData.UseType.InGame);
        m_name = LocalizationManager.Instance.GetText("런닝맨");
        m_description = LocalizationManager.Instance.GetText("친구야 도와줘~ 친구에게 바톤터치를 할 수 있어요");
    }

    public override void Use()
    {
        if (m_boostInfo == null)
            return;

        ApplicationManager.Instance.m_gameNetClient.RequestBoostUseAsync(default(GameNetClient.RequestInfo), (short)m_boostType);
    }

    public override void OnUse()
    {
        GameManager.Instance.OnUseRely();
    }
}
