/*
 * Shows one row in the search and recommendation lists. SetUserInfo fills in the name, face,
 * character and pet sprites, and sets the add button from the friend type. A click marks the
 * button checked and disabled at once, then sends a friend insert request. The reply repaints the
 * friend list and warns if a request was already sent.
 */
using UnityEngine;

public class FriendAddItem : ButtonClickHandler {
	public GameObject m_button;
	public UILabel m_nameLabel;
	public UISprite m_characterSprite;
	public UISprite m_petSprite;

	public DownloadImg m_faceTexture;

	Server.FriendInfo m_info;
	
	// Use this for initialization
	void Start () {
		RegisterButtonClickFuntion (m_button, OnClickButton);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClickButton()
	{
		SetButtonChecked ();

		ApplicationManager.Instance.m_gameNetClient.RequestFriendInsert (new GameNetClient.RequestInfo (InsertRequestDelegate), m_info.m_guid);

	}

	void SetButtonDefault()
	{
		m_button.GetComponent<BoxCollider> ().enabled = true;

		// The button needs a child named Background that holds a UISprite.
		UISprite buttonBackGround = m_button.transform.FindChild ("Background").GetComponent<UISprite> ();
		buttonBackGround.spriteName = "main_plus";
		buttonBackGround.MakePixelPerfect ();
	}

	void SetButtonChecked()
	{
		// Turning off the collider stops further clicks from repeating the request.
		m_button.GetComponent<BoxCollider> ().enabled = false;

		UISprite buttonBackGround = m_button.transform.FindChild ("Background").GetComponent<UISprite> ();
		buttonBackGround.spriteName = "result_check";
		buttonBackGround.MakePixelPerfect ();
	}

	void InsertRequestDelegate(Server.NetErrorDefine netErrorDefine)
	{
		if (FriendListBox.Instance != null)
		{
			FriendListBox.Instance.RepaintFriendList();
		} 

		switch (netErrorDefine) {
		case Server.NetErrorDefine.Success:
			break;
		case Server.NetErrorDefine.AlreadyFriendRequest:
			PopupDialogManager.Instance.Add (LocalizationManager.Instance.GetText ("이미 친구요청을 보냈습니다."));
			break;
		default:
			break;
		}
	}

	void SetButtonType()
	{
		// The player's own entry gets no add button.
		if (m_info.m_guid == ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_guid) {
			m_button.SetActive(false);
			return;
		}

		// Only Recommand shows the clickable plus; Normal, Virtual and Requesting show the
		// disabled check.
		switch (m_info.m_friendType) {
		case Server.FriendInfo.FriendType.Normal:
			SetButtonChecked();
			break;
		case Server.FriendInfo.FriendType.Recommand:
			SetButtonDefault();
			break;
		case Server.FriendInfo.FriendType.Virtual:
			SetButtonChecked();
			break;
		case Server.FriendInfo.FriendType.Requesting:
			SetButtonChecked();
			break;
		}	
	}

	public void SetUserInfo(Server.FriendInfo info)
	{
		m_info = info;
		
		// An empty guid stores the info but leaves the labels and button as they were.
		if (info.m_guid == System.Guid.Empty) {
			return;
		}
		
		m_nameLabel.text = info.m_nickname;
		m_faceTexture.SetUrl(info.m_pictureURL);
		// Character type 2 selects sprite R_Ch2.
		m_characterSprite.spriteName = string.Format("R_Ch{0}", info.m_lastPlayCharType);
		m_characterSprite.MakePixelPerfect ();
		m_petSprite.spriteName = string.Format("R_Pet{0}", info.m_lastPlayPetType);
		m_petSprite.MakePixelPerfect ();
		
		SetButtonType();
	}


}
