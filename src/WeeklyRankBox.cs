/*
 * Fills one weekly ranking slot from a user record, or hides the slot when given null.
 */
using UnityEngine;

public class WeeklyRankBox : MonoBehaviour {
	private Server.UserInfo m_info;
	public UILabel m_nameLabel;
	public UILabel m_scoreLabel;
	public DownloadImg m_faceIcon;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetUserInfo(Server.UserInfo userInfo)
	{
		if(userInfo == null)
		{
			this.gameObject.SetActive(false);
			return;
		}
		// Passing the same record again skips the refresh; the casts to object force a reference
		// comparison.
		if((object)m_info == (object)userInfo)
			return;
		m_info = userInfo;
		m_nameLabel.text = m_info.m_nickname;
		// Adds thousands separators, e.g. 1234567 becomes "1,234,567".
		m_scoreLabel.text = string.Format("{0:#,0}",m_info.m_lastWeekGamePoint);
		m_faceIcon.SetUrl(m_info.m_pictureURL);
		if(!this.gameObject.activeInHierarchy)
		{
			this.gameObject.SetActive(true);
		}
	}
}
