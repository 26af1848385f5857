/*
 * Each frame shows the time left until the next heart, blanks the label when the time is MaxValue,
 * and while the time is zero asks the server for the heart.
 */
using UnityEngine;
using System;

public class HeartTimeLabel : MonoBehaviour
{
    private bool m_isRequestHeart = false;
    internal UILabel uiLabel;
    private float m_elpasedTime;

    // Use this for initialization
    void Start()
    {
        uiLabel = GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {
        TimeSpan time = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.GetRemainReceiveHeart();

        if (time == TimeSpan.MaxValue)
        {
            uiLabel.text = string.Empty;
        }
        else if (time == TimeSpan.Zero)
        {
            m_elpasedTime += Time.deltaTime;

            // Frame time accumulates so the request repeats at most about once per second for as
            // long as the time stays zero.
            if (m_elpasedTime >= 1.0f)
            {
                ApplicationManager.Instance.m_gameNetClient.RequestReceiveHeart();
                m_elpasedTime = 0;
            }
        }
        else
        {
            m_isRequestHeart = false;
            // Each part is two digits and the first format adds a colon, so 3 min 7 s shows as
            // 03:07 after the prefix.
            uiLabel.text = "남은시간" + string.Format("{0:00:}", time.Minutes) + string.Format("{0:00}", time.Seconds);
        }
    }
}
