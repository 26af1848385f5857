/*
 * Searches for a friend by id. The find button sends the typed text to the server, and the reply
 * callback reads the client's cached search result and shows either the found user's row or a
 * not-found label. Start hides both until a search finishes. The constructor sets Instance to the
 * last panel created.
 */
using UnityEngine;

public class SearchIDPanel : ButtonClickHandler {
	private static SearchIDPanel m_instance;
	public static SearchIDPanel Instance {
		get { return m_instance;}
	}

	public FriendAddItem friendAddItem;
	public UILabel m_notFoundLabel;
	public UILabel m_inputLabel;
	public GameObject m_findButton;
	public SearchIDPanel()
	{
		m_instance = this;
	}
	// Use this for initialization
	void Start () {
		RegisterButtonClickFuntion (m_findButton, OnClickFindButton);

		OnInitFriend();
	}

	void OnClickFindButton()
	{
		ApplicationManager.Instance.m_gameNetClient.RequestFriendSearch(new GameNetClient.RequestInfo (SearchRequestDelegate), m_inputLabel.text);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SearchRequestDelegate(Server.NetErrorDefine netErrorDefine)
	{
		Debug.Log ("SearchRequestDelegate : " + netErrorDefine);
		Server.FriendInfo friendInfo = ApplicationManager.Instance.m_gameNetClient.m_friends.m_friendSearch;
		// An empty guid in the cached result means no match, whatever error code was logged above.
		if (friendInfo.m_guid == System.Guid.Empty) {
			OnNotFoundFriend();
			return;
		}
		else {
			OnFoundFriend(friendInfo);
			return;
		}
	}

	void OnNotFoundFriend()
	{
		friendAddItem.gameObject.SetActive(false);
		m_notFoundLabel.gameObject.SetActive (true);

		m_notFoundLabel.text = LocalizationManager.Instance.GetText("친구를 찾지 못했습니다.");
	}
	
	void OnFoundFriend(Server.FriendInfo info)
	{
		friendAddItem.gameObject.SetActive(true);
		friendAddItem.SetUserInfo(info);

		m_notFoundLabel.gameObject.SetActive (false);
	}

	void OnInitFriend()
	{
		friendAddItem.gameObject.SetActive(false);
		m_notFoundLabel.gameObject.SetActive (false);
	}
}
