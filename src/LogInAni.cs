/*
 * Zooms the login background in from double size to normal size once at start.
 */
using UnityEngine;

public class LogInAni : MonoBehaviour {
	
	public GameObject m_background;
	
	private bool m_isEndBGAni;
	
	private bool m_isEndCatsAni;
	
	private bool m_isEndCastleAni;
	
	// Use this for initialization
	void Start () {
		m_background.transform.localScale = new Vector3(2,2,1);
		m_isEndBGAni = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_isEndBGAni == false)
		{
			// Both axes shrink by m_animationTime per second, so 0.7 takes the scale from 2 to 1
			// in about 1.4 seconds; any overshoot below 1 is snapped back.
			m_background.transform.localScale = new Vector3(m_background.transform.localScale.x - m_animationTime*Time.deltaTime*1.0f ,m_background.transform.localScale.y - m_animationTime*Time.deltaTime*1.0f,1);
			if(m_background.transform.localScale.x <= 1.0f)
			{
				m_background.transform.localScale = new Vector3(1,1,1);
				m_isEndBGAni = true;
			}
		}
	}
	
	float m_animationTime = 0.7f;
}
