using UnityEngine;
using System.Collections.Generic;

public class WeeklyRankDialog : ButtonClickHandler {
	public GameObject m_closeButton;		//종료버튼

	public WeeklyRankMyInfo m_myInfo;		//내 랭킹정보

	public WeeklyRankBox m_rank_0;			//1등 랭킹
	public WeeklyRankBox m_rank_1;			//2등 랭킹
	public WeeklyRankBox m_rank_2;			//3등 랭킹

	public List<WeeklyRankBox> rankBoxList;		//랭킹 리스트

	static WeeklyRankDialog m_instance;				//싱글톤
	// Use this for initialization
	public WeeklyRankDialog () {
		m_instance = this;
	}
	
	public static WeeklyRankDialog Instance {
		get {
			return m_instance;
		}
	}
	
	void Awake()
	{
		RegisterButtonClickFuntion(m_closeButton,OnClickCloseButton);
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	void SetRank(System.Guid[] users ,int myRank, int winUserCount ,int takeCount)
	{
		// Fills this player's panel before the top three boxes.
		m_myInfo.SetMyInfo(myRank, winUserCount ,takeCount);
		//1등 랭킹 정보 입력
		m_rank_0.SetUserInfo(ApplicationManager.Instance.m_gameNetClient.m_friends.GetFriendInfo(users[0]));
		//2등 랭킹 정보 입력
		m_rank_1.SetUserInfo(ApplicationManager.Instance.m_gameNetClient.m_friends.GetFriendInfo(users[1]));
		//3등 랭킹 정보 입력
		m_rank_2.SetUserInfo(ApplicationManager.Instance.m_gameNetClient.m_friends.GetFriendInfo(users[2]));

		// For ranks 1 to 3 the player's own info overwrites that box; rankBoxList index is the
		// rank minus one.
		if(myRank <= 3)
		{
			rankBoxList[myRank - 1].SetUserInfo(ApplicationManager.Instance.m_gameNetClient.m_playerInfo);
		}
		
		this.gameObject.SetActive(true);
	}

	void OnClickCloseButton()
	{
		GetComponent<UIEffectPop>().OnCloseDialog();
		// Ends the popup so the popup manager can move to the next one.
		LobbyPopupManager.Instance.EndPopup(LobbyPopupManager.PopupList.WEEKLY_RANK);
	}

	public void Check()
	{
		Server.LastWeekRankInfo info = ApplicationManager.Instance.m_gameNetClient.m_lastWeekRankInfo;
		
		//안봤다면
		if(info.IsSaw() == false)
		{
			SetRank(info.m_rankUserGuid ,info.m_myRank,info.m_winUserCount , info.GetTakePresentPoint());
		}
		else
		{
			LobbyPopupManager.Instance.EndPopup(LobbyPopupManager.PopupList.WEEKLY_RANK);
		}
	}
}
