/*
 * Moves a UISlider toward a target value by a fixed 0.02 per frame and snaps when it is within one
 * step, so the pace depends on frame rate. SetValue sets the target for this glide. SetForceValue
 * jumps both the slider and the target. The slider is reset to zero each time the object is
 * enabled.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {

    UISlider m_slider;
    float m_afterValue = 0;

    float m_speed = 0.02f;

	// Use this for initialization
	void Awake () 
    {
        m_slider = GetComponent<UISlider>();
	
	}
	
	void OnEnable() 
    {
        if (m_slider == null)
        {
            // Without a UISlider the object turns itself off, so Update never runs with a null
            // slider.
            gameObject.SetActive(false);
            return;
        }

        m_slider.sliderValue = 0;
	
	}

	void Start () {
	
	}

	// Update is called once per frame
	void Update () 
    {

        if (m_afterValue > m_slider.sliderValue)
        {
            m_slider.sliderValue += m_speed;
        }
        else if (m_afterValue < m_slider.sliderValue)
        {
            m_slider.sliderValue -= m_speed;
        }

        float temp = m_afterValue - m_slider.sliderValue;
        if (temp < 0)
        {
            temp *= -1;
        }

        if (temp < m_speed)
        {
            m_slider.sliderValue = m_afterValue;
        }
	}

    public void SetValue(float value)
    {
        m_afterValue = value;
    }

    public void SetForceValue(float value)
    {
        m_slider.sliderValue = value;
        m_afterValue = value;
    }

    public bool IsDone()
    {
        // The check is an exact one, which works when the target is exactly 1 because the last
        // step snaps the slider onto it.
        if (m_slider.sliderValue == 1)
        {
            return true;
        }

        return false;
    }


    public float GetValue()
    {
        return m_slider.sliderValue;
    }

}
