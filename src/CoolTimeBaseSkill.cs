/*
 * Timer for a repeating skill: CheckCoolTime, fed a frame delta, first runs down the action time
 * and only then the delay. When the delay reaches zero, OnAct fires the callback and restarts both
 * timers. Without auto counting, the timer stops after each act until StartCoolTime is called.
 */
using UnityEngine;

public class CoolTimeBaseSkill
{
    public delegate void OnReadyDelegate();
    bool m_isAutoCoolTimeCount;
    bool m_isCoolTimeCount;
    float m_baseActionTime;
    float m_actionTime;

    public float m_baseDelayTime { set; get; }

    public float m_delayTIme { set; get; }

    OnReadyDelegate m_onReadyDelegate;

    public CoolTimeBaseSkill(float delayTime, float actionTime, OnReadyDelegate onReadyDelegate, bool isAutoCoolTimeCount = true, bool isActOnGameStart = false)
    {
        m_isAutoCoolTimeCount = isAutoCoolTimeCount;
        m_baseDelayTime = delayTime;
        m_delayTIme = m_baseDelayTime;
        m_baseActionTime = actionTime;
        m_onReadyDelegate = onReadyDelegate;
        StartCoolTime();

        // A zero delay makes the first CheckCoolTime call fire the callback at once.
        if(isActOnGameStart)
            m_delayTIme = 0f;
    }

    public void OnAct()
    {
        m_actionTime = m_baseActionTime;
        m_isCoolTimeCount = false;
        m_onReadyDelegate();
        m_delayTIme = m_baseDelayTime;
        if (m_isAutoCoolTimeCount)
            m_isCoolTimeCount = true;
    }

    public void StartCoolTime()
    {
        m_isCoolTimeCount = true;
    }

    public void CheckCoolTime(float deltaTime)
    {
        if (m_isCoolTimeCount == false)
            return;
        
        if (m_actionTime > 0)
        {
            m_actionTime -= deltaTime;
        }
        else
        {
            m_delayTIme -= deltaTime;

            if (m_delayTIme <= 0)
            {
                OnAct();
            }
        }
    }

    public float GetGagePoint()
    {
        // Fraction of the delay elapsed: a base of 10 with 4 left gives 0.6.
        return (m_baseDelayTime - m_delayTIme) / m_baseDelayTime;
    }
}
