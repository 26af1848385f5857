/*
 * Shows one row in the shake results list. Start resets the button to a clickable plus, and
 * SetUserInfo fills in the name, face, character and pet sprites and shows or hides the button by
 * friend type. A click disables the button, swaps the plus for a search label and sends a friend
 * request whose callback does nothing. The row turns into a check only when OnCompleteAddFriend is
 * called, which FriendDialog does for the matching guid.
 */
using UnityEngine;

public class FriendAddShakeItem : ButtonClickHandler {
	public GameObject m_button;
	public UILabel m_nameLabel;
	public UISprite m_characterSprite;
	public UISprite m_petSprite;
	public DownloadImg m_faceTexture;
	
	public Server.FriendInfo m_info{ get; set;}

	// Use this for initialization
	void Start () {
		RegisterButtonClickFuntion (m_button, OnClickButton);
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called only from Start, which Unity runs once per component.
	/// </summary>
	void Init()
	{
		m_button.GetComponent<BoxCollider> ().enabled = true;
		
		UISprite buttonBackGround = m_button.transform.FindChild ("Background").GetComponent<UISprite> ();
		buttonBackGround.enabled = true;
		buttonBackGround.spriteName = "main_plus";
		buttonBackGround.MakePixelPerfect ();
		m_button.transform.FindChild ("ShearchLabel").gameObject.SetActive (false);

	}

	void OnClickButton()
	{
		// With the collider off, no repeat request can be sent while one is pending.
		m_button.GetComponent<BoxCollider> ().enabled = false;
		m_button.transform.FindChild ("Background").GetComponent<UISprite> ().enabled = false;
		m_button.transform.FindChild ("ShearchLabel").gameObject.SetActive (true);
		
		ApplicationManager.Instance.m_gameNetClient.RequestFriendRequest (new GameNetClient.RequestInfo (OnFriendRequsetDelegate, false, false), m_info.m_guid);
		
	}

	void OnFriendRequsetDelegate(Server.NetErrorDefine netErrorDefine)
	{
	}
	public void OnCompleteAddFriend()
	{
		// Hides the pending label and shows a check on the button, which stays disabled.
		m_button.transform.FindChild ("ShearchLabel").gameObject.SetActive (false);

		UISprite buttonBackGround = m_button.transform.FindChild ("Background").GetComponent<UISprite> ();
		buttonBackGround.enabled = true;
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
		if (m_info.m_guid == ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_guid) {
			m_button.SetActive(false);
			return;
		}
		
		// Unlike FriendAddItem, the type here sets visibility: Recommand and Virtual show the
		// button, while Normal and Requesting hide it.
		switch (m_info.m_friendType) {
		case Server.FriendInfo.FriendType.Normal:
			m_button.SetActive(false);
			break;
		case Server.FriendInfo.FriendType.Recommand:
			m_button.SetActive(true);
			break;
		case Server.FriendInfo.FriendType.Virtual:
			m_button.SetActive(true);
			break;
		case Server.FriendInfo.FriendType.Requesting:
			m_button.SetActive(false);
			break;
		}	
	}
	
	public void SetUserInfo(Server.FriendInfo info)
	{
		m_info = info;
		
		// An empty guid stores the info but skips all display and button setup.
		if (info.m_guid == System.Guid.Empty) {
			return;
		}
		
		m_nameLabel.text = info.m_nickname;
		m_faceTexture.SetUrl(info.m_pictureURL);
		// Pet type 3 selects sprite R_Pet3.
		m_characterSprite.spriteName = string.Format("R_Ch{0}", info.m_lastPlayCharType);
		m_characterSprite.MakePixelPerfect ();
		m_petSprite.spriteName = string.Format("R_Pet{0}", info.m_lastPlayPetType);
		m_petSprite.MakePixelPerfect ();
		
		SetButtonType();
	}
}
