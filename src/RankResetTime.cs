/*
 * Shows the time left until the weekly rank reset, using the server's clock. UpdateTime works out
 * the next Sunday at midnight from Server.ServerData.GetTime and writes the days, hours, minutes
 * and seconds left into the label. It is called both by an InvokeRepeating timer started in
 * OnEnable and by an elapsed-time check in Update.
 */
using UnityEngine;

using System;

public class RankResetTime : MonoBehaviour
{
    public UILabel m_uiLabel;

    //엘리먼트시간 - 화면 갱신 용도로 쓰임
    private float m_elpasedTime = 0.0f;
    

	void Start ()
    {
	}

    void OnEnable()
    {
        //시작
        //1초마다 호출
        InvokeRepeating("UpdateTime", 1.0f, 1.0f);
    }
	
	void Update ()
    {
        m_elpasedTime += Time.deltaTime;
        if (m_elpasedTime >= 1.0f)
        {
            UpdateTime();

            // Example: an elapsed value of 1.02 becomes -0.02.
            m_elpasedTime = 1.0f - m_elpasedTime;
        }
    }

    private void UpdateTime()
    {
        //리셋시간
        DateTime resetTime = Server.ServerData.GetTime().Date.AddDays(7 - (int)(Server.ServerData.GetTime().Date.DayOfWeek));
        TimeSpan rest = resetTime - Server.ServerData.GetTime();
        // Each part of the TimeSpan is shown in its own two-character slot. Example: 2 days and 3
        // hours left shows as " 2" days and " 3" hours.
        m_uiLabel.text = string.Format(LocalizationManager.Instance.GetText("남은시간 {0,2}일 {1,2}시간 {2,2}분 {3,2}초"), rest.Days, rest.Hours, rest.Minutes, rest.Seconds);
    }
}
