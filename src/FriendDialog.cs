/*
 * Runs the friend screen's three tabs, ID, recommend and shake, each a panel switched through a
 * TabType-to-panel map built in Awake. Enabling the dialog asks for the ID tab, the tab buttons
 * switch panels, and exit goes back through PanelManager. OnCompleteFriend finds the shake-list
 * row with a given guid and marks its request complete. The constructor sets the static Instance,
 * so it points to the last FriendDialog created.
 */
using UnityEngine;
using System.Collections.Generic;


public class FriendDialog : ButtonClickHandler {
	public enum TabType{ID, RECOMMEND, SHAKE};
	private static FriendDialog m_instance;
	public TabType m_currentType { get; set;}

	public GameObject m_idButton;
	public GameObject m_recommendButton;
	public GameObject m_shakeButton;
	public GameObject m_idPanel;
	public GameObject m_recommendPanel;
	public GameObject m_shakePanel;
	public UILabel m_myIDLabel;
	Dictionary<TabType, GameObject> m_tabList;

	public GameObject m_exitButton;
	
	public static FriendDialog Instance {
		get { return m_instance;}
	}

	
	// Use this for initialization
	
	public FriendDialog()
	{
		m_instance = this;
	}
	
	void Awake()
	{
		m_tabList = new Dictionary<TabType, GameObject>();
		m_tabList.Add(TabType.ID, m_idPanel);
		m_tabList.Add(TabType.RECOMMEND, m_recommendPanel);
		m_tabList.Add(TabType.SHAKE, m_shakePanel);
	}
	
	void Start () {
		RegisterButtonClickFuntion (m_exitButton, OnClickButtonExit);
		
		RegisterButtonClickFuntion (m_idButton, OnClickIDButton);
		RegisterButtonClickFuntion (m_recommendButton, OnClickRecommendButton);
		RegisterButtonClickFuntion (m_shakeButton, OnClickShakeButton);

		m_myIDLabel.text = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_id;
	}

	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable()
	{
		OnClickIDButton ();
	}
	void OnClickButtonExit()
	{
		PanelManager.Instance.backPanel();
	}
	
	void OnClickIDButton()
	{
		// m_currentType defaults to ID, so the first OnEnable returns here and code never switches
		// the ID panel on before some other tab has been chosen.
		if (m_currentType == TabType.ID)		return;
		ClearTabPanel (TabType.ID);
	}
	
	void OnClickRecommendButton()
	{
		if (m_currentType == TabType.RECOMMEND)		return;
		ClearTabPanel (TabType.RECOMMEND);
	}
	
	void OnClickShakeButton()
	{
		if (m_currentType == TabType.SHAKE)		return;
		ClearTabPanel (TabType.SHAKE);
	}

	void ClearTabPanel(TabType type)
	{
		// The old panel is hidden before the new one is shown, so only one tab panel is active
		// after a switch.
		m_tabList [m_currentType].SetActive (false);
		m_currentType = type;
		m_tabList [m_currentType].SetActive (true);
	}

	public void OnCompleteFriend(System.Guid guid)
	{

		foreach (UIListItem item in m_shakePanel.GetComponent<ShakePanel>().DragPanel.List) {
			if( item.Target.GetComponent<FriendAddShakeItem>().m_info.m_guid == guid)
			{
				item.Target.GetComponent<FriendAddShakeItem>().OnCompleteAddFriend();
				return;
			}
		}	
	}
}
