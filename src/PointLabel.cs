/*
 * Animates a UILabel number from its shown value toward a target set by OnChangeValue. Each frame
 * it moves a fraction of the gap and snaps to the target when close. OnForceValue jumps straight
 * to a value and draws it. DrawValue formats the number, with optional digit grouping and a
 * percent sign.
 */
using UnityEngine;

public class PointLabel : MonoBehaviour {

    long m_addSpeed;
	internal UILabel uiLabel;

    long m_value = -1;
    long m_currentValue = -1;

    float m_accel = 1.5f;
    public bool m_isUseDot;
    public bool m_isUsePersent;

    // Use this for initialization
    virtual public void Start () 
    {
		uiLabel = GetComponent<UILabel>();
		m_currentValue = -1;
	}
	
	// Update is called once per frame
	virtual public void Update () 
    {

        if (m_currentValue != m_value)
        {
            // The step is the gap measured at the last change, times 1.5, times the frame time,
            // truncated. For example, a gap of 1000 at 60 fps gives 25 per frame.
            long addAmount = (long)(m_addSpeed * m_accel * Time.deltaTime);

            // A step of one or less, including zero from a tiny gap or a very short frame, ends
            // the count at once.
            if (System.Math.Abs(addAmount) <= 1)
            {
                m_currentValue = m_value;
            }
            else
            {

                m_currentValue += addAmount;

                // Snapping within two steps of the target also catches an overshoot in the same
                // frame.
                if (System.Math.Abs(m_value - m_currentValue) <= System.Math.Abs(addAmount) * 2)
                {
                    m_currentValue = m_value;
                }
            }

            DrawValue(m_currentValue);
        }


	}

    public virtual void DrawValue(long value)
    {
		if(uiLabel == null)
			uiLabel = GetComponent<UILabel>();
		
	    if (m_isUseDot)
	    {
			// The #,0 format groups digits by the current culture, so 1234567 shows as 1,234,567
			// in English.
			uiLabel.text = string.Format("{0:#,0}", value);
	    }
	    else
	    {
			uiLabel.text = value.ToString() + string.Empty;
	    }

        if (m_isUsePersent)
        {
            uiLabel.text = uiLabel.text + "%"; 
        }        
    }


    public virtual void OnChangeValue(long value)
    {
        if (m_value != value)
        {
            m_value = value;
            // The speed is fixed from the value shown when the target changes. It keeps its sign,
            // so the count can run down as well as up.
            m_addSpeed = m_value - m_currentValue;
        }
    }

	public virtual void OnForceValue(long value)
	{
        if (m_currentValue != value)
        {
			m_currentValue = value;
            m_value = value;
            DrawValue(m_currentValue);
        }
	}


	public void SetText(string text)
	{
		uiLabel.text = text;
	}
	
	public string GetText()
	{
		return uiLabel.text;
	}
}
