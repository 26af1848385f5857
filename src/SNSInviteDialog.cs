/*
 * Invite dialog showing the invite count, a character animation and stamps earned by count
 * thresholds, plus Wechat and Weibo invite buttons. Start picks the earned stamps, and a coroutine
 * reveals them one by one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SNSInviteDialog : ButtonClickHandler 
{
	public GameObject m_wechat = null;
	public GameObject m_weibo = null;
	public MNGUISpriteAnimation m_characterAnimation = null;
	public UILabel m_inviteCount = null;
	public GameObject m_closeButton = null;

	public List<GameObject> m_stemps = null;

	void Start () 
	{
        RegisterButtonClickFuntion(m_closeButton, OnClickCloseButton);

		RegisterButtonClickFuntion (m_wechat, OnClickWechat);
		RegisterButtonClickFuntion (m_weibo, OnClickWeibo);

		// Uses the animation data of character index 4.
		m_characterAnimation.SetAnimationData(PlayerCharacterManager.Instance.GetCharacter(4).m_aniData);
		m_characterAnimation.StartAni();

		Server.InviteEventData inviteEventData = ApplicationManager.Instance.m_gameNetClient.m_inviteEventData;
		int inviteCount = inviteEventData.GetCount();

		m_inviteCount.text = string.Format("{0}", inviteCount);

		// Thresholds 5, 15, 30 and 50 earn 1 to 4 stamps, always taken from the start of m_stemps.
		// For example, 20 invites shows stamps 0 and 1, and under 5 shows none. At 50 or more,
		// m_stemps needs at least four entries.
		List<GameObject> stemps = new List<GameObject>();
		if(inviteCount >= 5 && inviteCount < 15)
		{
			stemps.Add(m_stemps[0]);
		}
		else if(inviteCount >= 15 && inviteCount < 30)
		{
			stemps.Add(m_stemps[0]);
			stemps.Add(m_stemps[1]);
		}
		else if(inviteCount >= 30 && inviteCount < 50)
		{
			stemps.Add(m_stemps[0]);
			stemps.Add(m_stemps[1]);
			stemps.Add(m_stemps[2]);
		}
		else if(inviteCount >= 50)
		{
			stemps.Add(m_stemps[0]);
			stemps.Add(m_stemps[1]);
			stemps.Add(m_stemps[2]);
			stemps.Add(m_stemps[3]);
		}

		StartCoroutine (StempAni (stemps));
	}

	/// <summary>
	/// Activates each stamp and then waits 0.4 s, so four stamps take about 1.6 s to appear.
	/// </summary>
	IEnumerator StempAni(List<GameObject> stemps)
	{
		foreach(GameObject stemp in stemps)
		{
			stemp.SetActive(true);
			yield return new WaitForSeconds(0.4f);
		}
	}

	void OnClickCloseButton()
	{
		// Closes by returning to the previous panel.
		PanelManager.Instance.backPanel();
	}

    void OnClickWechat()
    {
        WechatManager.Instance.Inviate();
    }

    void OnClickWeibo()
    {
        WeiboManager.Instance.Inviate();
    }

	void Update () 
	{
	}
}
