/*
 * Countdown that turns the component off when time runs out. SetRemainTime only extends it: with 2
 * left, 5 sets 5 and 1 keeps 2. Disabling resets it to zero.
 */
using UnityEngine;

public class TimeBasedController : MonoBehaviour
{
	protected float m_remainTime;
	
	public void SetRemainTime(float remainTime)
	{
		if (m_remainTime < remainTime)
		{
			m_remainTime = remainTime;
		}
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void OnEnable()
	{
	}
	
	public virtual void OnDisable()
	{
		m_remainTime = 0;
	}
	
	public virtual void Update ()
	{
		m_remainTime -= Time.deltaTime;
		if (m_remainTime <= 0)
		{
			enabled = false;
		}
	}
	
	private delegate void OnEndTimeFunction();
}
