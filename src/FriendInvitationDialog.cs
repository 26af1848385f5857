/*
 * Shows how many friends the player has invited, capped at maxCount, as a label, a progress bar
 * and a count/max text, and repaints each time it is enabled. The static instance lets other code
 * call Repaint.
 */
using UnityEngine;

public class FriendInvitationDialog : ButtonClickHandler {

	public GameObject m_exitButton;
	public UILabel m_totalLabel;
	public ProgressBar m_countProgressBar;
	public UILabel m_progressbarDetail;

	private static FriendInvitationDialog m_instance = null;
	
	public static FriendInvitationDialog Instance
	{
		get { return m_instance; }	
	}
	
	/// <summary>
	/// Cap and bar denominator: 73 invites show 50/50 and a full bar, 20 show 20/50 and 0.4.
	/// </summary>
	private int maxCount = 50;	
	
	/// <summary>
	/// The most recently constructed dialog becomes the static instance.
	/// </summary>
	public FriendInvitationDialog()
	{
		m_instance = this;
	}	

	void OnEnable()
	{
		Repaint();
	}

	public void Repaint()
	{
		Server.InviteEventData inviteEventData = ApplicationManager.Instance.m_gameNetClient.m_inviteEventData;
		int count = inviteEventData.GetCount();
	
		if(count > maxCount)
			count=maxCount;
		m_totalLabel.text = string.Format(LocalizationManager.Instance.GetText("초대한 친구 {0} 명"),count);
		m_countProgressBar.SetValue((float)count/(float)maxCount);
		m_progressbarDetail.text = string.Format("{0}/{1}",count,maxCount);
	}

	// Use this for initialization
	void Start () {
		RegisterButtonClickFuntion(m_exitButton,new OnClickFunction(OnClickExitButton));
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnClickExitButton()
	{
		PanelManager.Instance.backPanel();
	}
}
