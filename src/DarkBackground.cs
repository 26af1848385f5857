/*
 * Fades a TweenAlpha overlay in to half opacity or out to zero. Update does the work, following
 * the state set by OnFadeIn and OnFadeOut. Alpha changes by twice m_speed per second, so with
 * speed 1 a fade in from 0 to 0.5 takes about a quarter of a second.
 */
using UnityEngine;

public class DarkBackground : MonoBehaviour {

    enum StateType {
        None,
        FadeIn,
        FadeOut,
    }

    private StateType m_stateType;
    private float m_speed;

    private TweenAlpha m_tweenAlpha;


	// Use this for initialization
	void Start () 
    {
	}

    void OnEnable()
    {
        m_speed = 1.0f;

        m_tweenAlpha = GetComponent<TweenAlpha>();
        m_tweenAlpha.alpha = 0f;
    }
	
	// Update is called once per frame
	void Update () 
    {
	
        if (m_stateType == StateType.None)
        {

        }
        else if (m_stateType == StateType.FadeIn)
        {
            m_tweenAlpha.alpha += m_speed * 2f * Time.deltaTime;

            if (m_tweenAlpha.alpha >= 0.5f)
            {
                m_tweenAlpha.alpha = 0.5f;
                // A fade in returns to None once it is clamped. A fade out stays in FadeOut and
                // keeps clamping to zero on every frame.
                m_stateType = StateType.None;
            }
        }
        else if (m_stateType == StateType.FadeOut)
        {
            m_tweenAlpha.alpha -= m_speed * 2f * Time.deltaTime;

            if( m_tweenAlpha.alpha <= 0 )
            {
                m_tweenAlpha.alpha = 0f;
            }
        }
	
	}


    public void OnFadeIn()
    {
        // The component is fetched again so the fade does not depend on OnEnable having set it.
        // Each fade in starts from fully transparent.
        m_tweenAlpha = GetComponent<TweenAlpha>();
        m_tweenAlpha.alpha = 0f;

        m_stateType = StateType.FadeIn;
    }

    public void OnFadeOut()
    {
        m_stateType = StateType.FadeOut;
    }





}
