/*
 * Shows the reward for the next attendance day whenever it is enabled, picking entry AttendCount +
 * 1, clamped to the last index of AttendReward.
 */
using UnityEngine;

public class Day1Item : MonoBehaviour {
	Server.PresentInfo m_info;
	public UISprite m_icon;
	public UILabel m_nameLabel;
	public UILabel m_countLabel;


	void OnEnable()
	{
		int attendCount = ApplicationManager.Instance.m_gameNetClient.m_attend.AttendCount + 1;
		// With 7 rewards and AttendCount 6, index 7 is clamped to 6.
		if( attendCount >= ApplicationManager.Instance.m_gameNetClient.m_attend.AttendReward.Count ) attendCount = ApplicationManager.Instance.m_gameNetClient.m_attend.AttendReward.Count - 1;
		m_info = ApplicationManager.Instance.m_gameNetClient.m_attend.AttendReward [attendCount];
		InitItem ();
	}
	
	void InitItem()
	{
		m_icon.spriteName = PresentInfoSupport.getSpriteName(m_info);
		m_icon.MakePixelPerfect ();
		// The icon is moved to a fixed local offset after MakePixelPerfect resizes it.
		m_icon.transform.localPosition = new Vector3 (.5f, 0.5f, -0.2f);

		m_nameLabel.text = PresentInfoSupport.getName (m_info);

		m_countLabel.text = string.Format("x{0}", m_info.m_count);
	}

}
