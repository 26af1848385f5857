/*
 * Shows a countdown to an end time as separate day, hour, minute and second labels, refreshed
 * every frame. A default DateTime means no countdown is running, and Update does nothing. When the
 * end time passes, the time is cleared and RepaintList is called once, which subclasses override
 * to refresh their list.
 */
using UnityEngine;
using System;

public class LimitSale : MonoBehaviour {

    public UILabel m_date;
    public UILabel m_hour;
    public UILabel m_min;
    public UILabel m_sec;

    /// <summary>
    /// The default DateTime value marks "no countdown". SetDateTime with that value stops the
    /// countdown.
    /// </summary>
    DateTime m_endTime = new DateTime();

    public LimitSale()
    {
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (m_endTime == new DateTime())
        {
            return;
        }

        // The remaining time is measured against local DateTime.Now.
        TimeSpan ts = m_endTime.Subtract(DateTime.Now);


        // The first Now is read before the second, so comt is zero or a tiny negative span, and
        // the branch runs while any time remains.
        TimeSpan comt = System.DateTime.Now.Subtract(System.DateTime.Now);
        if (ts.CompareTo(comt) > 0)
        {
            
            // For example, 1 day 3 h 4 min 5 s left shows "1", "03", "04", "05". Days are not
            // padded.
            m_date.text = string.Format("{0:0}", ts.Days);
            m_hour.text = string.Format("{0:00}", ts.Hours);
            m_min.text = string.Format("{0:00}", ts.Minutes);             
            m_sec.text = string.Format("{0:00}", ts.Seconds); 
        }
        else
        {
            // The end time is cleared before RepaintList, so the expiry handling runs only once.
            m_endTime = new DateTime();
            RepaintList();
        }
	}

    public void SetDateTime(DateTime time)
    {
        m_endTime = time;
    }

    public virtual void RepaintList() { }

}
