/*
 * Shows the reward at index 7 of AttendReward in the icon, name and count labels whenever the
 * object is enabled.
 */
using UnityEngine;

public class Day7Item : MonoBehaviour {
	Server.PresentInfo m_info;
	public UISprite m_icon;
	public UILabel m_nameLabel;
	public UILabel m_countLabel;


	void OnEnable()
	{
		// Entry 7 is read with no clamp, unlike in Day1Item.
		m_info = ApplicationManager.Instance.m_gameNetClient.m_attend.AttendReward [7];

		InitItem ();
	}
	
	void InitItem()
	{
		m_icon.spriteName = PresentInfoSupport.getSpriteName(m_info);
		m_icon.MakePixelPerfect ();
		m_icon.transform.localPosition = new Vector3 (.5f, 0.5f, -0.2f);


		m_nameLabel.text = PresentInfoSupport.getName (m_info);

		m_countLabel.text = string.Format("x{0}", m_info.m_count);
	}

}
