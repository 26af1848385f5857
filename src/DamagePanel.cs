/*
 * Pulses the TweenAlpha each time the panel is enabled, moving alpha between 0 and 1 at 2 units
 * per second, so one fade takes half a second. The panel hides itself after two seconds.
 */
using UnityEngine;
using System.Collections;

public class DamagePanel : MonoBehaviour 
{
	TweenAlpha m_tweenAlpha;

	int m_state = 0;

	float m_speed = 1.0f;

	void Start () 
	{
		m_tweenAlpha = GetComponent<TweenAlpha>();
	}

	void OnEnable ()
	{
		StartCoroutine("ShowAni");
	}

	void OnDisable()
	{
	}

	IEnumerator ShowAni ()
	{
		m_speed = 1.0f;
		m_state = 0;

		yield return new WaitForSeconds(2.0f);
		gameObject.SetActive(false);
	}
	
	void Update () 
	{
		if(m_state == 0)
		{
			m_tweenAlpha.alpha -= m_speed * 2.0f * Time.deltaTime;
			if(m_tweenAlpha.alpha <= 0.0f)
			{
				m_state = 1;
			}
		}
		else if(m_state == 1)
		{
			m_tweenAlpha.alpha += m_speed * 2.0f * Time.deltaTime;
			if(m_tweenAlpha.alpha >= 1.0f)
			{
				m_state = 0;
			}
		}
	}
}
