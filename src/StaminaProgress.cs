/*
 * Draws the stamina bar each frame from the player character's current and maximum stamina. The
 * visible bar length scales with maximum stamina, and the background resizes and the fill amount
 * resets whenever that maximum changes. A light marker follows the fill, and a heartbeat animation
 * runs while stamina is below a set limit.
 */
using UnityEngine;

public class StaminaProgress : MonoBehaviour {

    private UISlider silder;
    public float heartBeatAniLimit;
    public Animation m_heartBeat;
    public UISprite m_background;
    public UISprite m_foreground;
    public GameObject m_light;

    private bool isChangeSize = false;
    /// <summary>
    /// Starts at 0, so the first frame with a character always computes the bar size, unless the
    /// maximum is itself 0.
    /// </summary>
    private float m_maxStamina = 0.0f;
    private float m_firstFillAmount;


	// Use this for initialization
	void Start () {
        silder = GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	void Update () {
        if (Player.Instance.m_playerCharacter == null)
        {
            return;
        }
        float staminaValue = Player.Instance.m_playerCharacter.m_stamina;

        if (Player.Instance.m_playerCharacter != null && m_maxStamina != Player.Instance.m_playerCharacter.m_maxStamina * 2.0f)
        {
            m_maxStamina = Player.Instance.m_playerCharacter.m_maxStamina * 2.0f;
            // Twice the maximum, divided by 621, gives the bar fraction; a maximum of 100 gives
            // 200 / 621, about 0.322, and a background width of 601 × 0.322 + 20, about 213.6.
            m_firstFillAmount = GetBackgroundAmountValue(m_maxStamina);
            m_background.transform.localScale = new Vector3(601.0f * m_firstFillAmount + 20.0f, 38.0f, 1.0f);
            m_foreground.fillAmount = m_firstFillAmount;
        }

        if (staminaValue >= 0.0f)
        {
            // Current stamina is scaled into that fraction; stamina 50 of 100 gives about 0.161,
            // which puts the light at about 98.5.
            float sliderValue = (staminaValue / Player.Instance.m_playerCharacter.m_maxStamina) * m_firstFillAmount;

            silder.sliderValue = sliderValue;
            m_light.transform.localPosition = new Vector3(sliderValue * 612.0f, 4.0f, 0.0f);
        }

        // The animation plays once stamina drops below the limit and rewinds once stamina rises
        // above it; at exactly the limit neither branch acts.
        if (m_heartBeat.isPlaying)
        {
            if (staminaValue > heartBeatAniLimit)
            {
                m_heartBeat.Rewind();
            }
        }
        else
        {
            if (staminaValue < heartBeatAniLimit)
            {
                m_heartBeat.Play();
            }
        }
	}

    float GetBackgroundAmountValue(float stamina){
        return stamina / 621.0f;
    }

}
