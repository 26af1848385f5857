/*
 * Shows one day's cell in the attendance grid. On enable it displays the reward for its date,
 * SetValue draws it as checked or unchecked, and StartAni animates the check mark filling in.
 * isPlayingAni stays true from the start of that animation until the fill completes and the reward
 * modal is queued.
 */
using UnityEngine;
using System.Collections;

public class DailyCheckBox : MonoBehaviour {
	public GameObject m_checkMark;
	public UISprite m_back;
	public int date;
	public UILabel m_dateLabel;
	
	Server.PresentInfo m_info;
	public Transform m_iconTransform;
	public UISprite m_icon;
	public UILabel m_countLabel;

	public bool isPlayingAni{get;set;}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	void OnEnable()
	{
		m_dateLabel.text = string.Format("{0}", date);
		// AttendReward is indexed by date, so date must be a valid index into it.
		m_info = ApplicationManager.Instance.m_gameNetClient.m_attend.AttendReward[date];
		
		DisplayItem ();
	}

	void DisplayItem()
	{
		if( m_info == null ) return;

		m_icon.spriteName = PresentInfoSupport.getSpriteName(m_info);
		m_icon.MakePixelPerfect ();

		m_countLabel.text = string.Format("x{0}", m_info.m_count);
	}
	
	public void StartAni()
	{
		StartCoroutine ("StartMarkAni");
	}

	IEnumerator StartMarkAni()
	{
		isPlayingAni = true;
		m_back.spriteName = "daily_card"; 
		UISprite mark = m_checkMark.GetComponent<UISprite>();
		mark.fillAmount = 0.0f;
		
		yield return new WaitForSeconds(1.0f);

		// Fill rises by the elapsed frame time, so after the one-second wait a full mark takes
		// about one more second.
		while(true)
		{
			mark.fillAmount += Time.deltaTime;
			yield return null;
			
			if( mark.fillAmount >= 1 )
			{
				m_back.spriteName = "daily_checked_card"; 
				isPlayingAni = false;

				// Pressing OK on this reward modal calls ReqeustMail.
				PopupDialogManager.Instance.AddModalDialog (new ModalDialogInfo (ModalDialogInfo.ModalDialogType.ATTAND, m_info, false, ReqeustMail, null, ModalDialogInfo.ButtonType.OK_ONLY));
				break;
			}
		}
		
	}

	void ReqeustMail()
	{
		ApplicationManager.Instance.m_gameNetClient.RequestMailInfo (new GameNetClient.RequestInfo (MailInfoRequestDelegate));
	}

	void MailInfoRequestDelegate(Server.NetErrorDefine netErrorDefine)
	{
	}

	public void SetValue(bool value)
	{
		if(value )
		{
			m_checkMark.SetActive(true); 
			m_back.spriteName = "daily_checked_card"; 
		}
		else
		{
			m_checkMark.SetActive(false); 
			m_back.spriteName = "daily_card"; 
		}
	}

}
