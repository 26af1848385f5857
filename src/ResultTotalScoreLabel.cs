using UnityEngine;
using System;

public class ResultTotalScoreLabel : MonoBehaviour
{
    UILabel uiLabel;
    long m_value;
    long m_currentValue;

    long m_addSpeed;

    public long m_aniTime = 1;

	// Use this for initialization
	void Start ()
    {
        uiLabel = GetComponent<UILabel>();
        // Total is base score plus base times bonus, cast down to a whole number.
        OnChangeValue((long)(ApplicationManager.Instance.m_playerInfoEx.m_takeScore + (ApplicationManager.Instance.m_playerInfoEx.m_takeScore * ApplicationManager.Instance.m_playerInfoEx.m_scoreBonus)));
	}

	// Update is called once per frame
	void Update ()
    {
        if (m_currentValue != m_value)
        {
            // Whole units added this frame; at a small speed and short frame this is at least one step.
            long value = (long)(m_addSpeed * Time.deltaTime);
            if (value == 0)
            {
                value = Math.Sign(m_value - m_currentValue);
            }
            m_currentValue += value;

            // Snaps to the target once it is within one step, so the count ends exactly on the
            // total.
            if (Math.Abs(m_value - m_currentValue) <= Math.Abs(value))
            {
                m_currentValue = m_value;
            }


            DrawValue(m_currentValue);
        }
	}

    void DrawValue(long value)
    {
        uiLabel.text = "" + value;
    }

    void OnChangeValue(long value)
    {
        m_value = value;
        // Dividing by one makes the whole difference the per-second speed, so the count takes
        // about one second.
        m_addSpeed = (m_value - m_currentValue) / 1;
    }
}
