/*
 * Blinks the TweenAlpha each time the object is enabled, moving alpha down to 0 and back up to 1
 * at 8 units per second. The object hides itself after half a second.
 */
using UnityEngine;
using System.Collections;

public class DamageEffect : MonoBehaviour 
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

	IEnumerator ShowAni ()
	{
		m_speed = 4.0f;
		m_state = 0;

		yield return new WaitForSeconds(0.5f);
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
