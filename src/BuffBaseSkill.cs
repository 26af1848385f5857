/*
 * Tracks one timed buff. SetRemainTime only raises the remaining time and then activates the buff;
 * CheckBuffTime counts down by the caller's delta and deactivates at zero.
 */
using UnityEngine;

public class BuffBaseSkill
{
	public enum BuffType
	{
		DoubleCoin = 0,
		DoubleScore = 1,
	}
	
	private float m_remainTime;
	public bool m_isActive{get;private set;}
	
	
	public BuffBaseSkill()
	{
		m_isActive = false;
		m_remainTime = 0f;
	}

	public void SetRemainTime(float remainTime)
	{
		if (m_isActive == false)
		{
		}
		
		// A shorter duration never cuts a running buff: with 5 s left, a request for 3 keeps 5.
		if (m_remainTime < remainTime)
		{
			m_remainTime = remainTime;
			m_isActive = true;
		}
	}
	
	public void CheckBuffTime(float deltaTime)
	{ 
		if (m_isActive == false)
		{
			return;
		}
		
		m_remainTime -= deltaTime;
		if (m_remainTime <= 0f)
		{
			m_isActive = false;
		}
	}
}
