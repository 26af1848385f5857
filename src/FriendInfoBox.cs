/*
 * Shows a profile card for one user and, for friends, a remove action. SetUserInfo fills the
 * labels, the character and pet animation and the picture, and stores the user, so it must run
 * before a remove click because DeleteFriend reads that user's guid. Removing checks the player's
 * remaining delete count, asks for confirmation in a modal dialog, then sends the delete request.
 * On success the box closes through LobbyMain.
 */
using UnityEngine;
using Server;

public class FriendInfoBox : ButtonClickHandler {

	private UserInfo m_userInfo;
	public GameObject m_closeButton;
	public GameObject m_removeButton;
	public GameObject m_point;
	public UILabel m_titleLabel;	
	public UILabel m_nameLabel;	
	public PointLabel m_levelLabel;
	public PointLabel m_bestPointLabel;
	public PointLabel m_totalRankLabel;
	public PointLabel m_bottomLabel;
	public FriendCharacterAnimation m_characterAnimation;
	public DownloadImg m_faceTexture;

	// Use this for initialization
	void Start () {
		RegisterButtonClickFuntion(m_closeButton,new OnClickFunction(OnClickClose));
		RegisterButtonClickFuntion(m_removeButton,new OnClickFunction(OnClickRemove));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClickRemove()
	{
		// With no deletions left, no request is sent and the localized limit message is shown,
		// formatted with 1 as the count.
		if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_friendDeleteRemainCount <= 0)
		{
			string str = string.Format(LocalizationManager.Instance.GetText("친구삭제는 하루 {0}회만 가능합니다."), (1));
			PopupDialogManager.Instance.Add(str);
		}
		else
		{
			PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("친구를 삭제하시겠습니까?"), DeleteFriend, null, ModalDialogInfo.ButtonType.NORMAL));
		}
	}
	
	void DeleteFriend()
	{
		// Sends the guid stored by SetUserInfo; the dialog callback leads here only after
		// confirmation.
		ApplicationManager.Instance.m_gameNetClient.RequestFriendDelete(new GameNetClient.RequestInfo(RequestDelegate, true, true), m_userInfo.m_guid);
	}
	
	private void RequestDelegate(Server.NetErrorDefine netErrorDefine)
	{
		// Only Success closes the box; codes not listed here are ignored without feedback.
		switch(netErrorDefine)
		{
			case NetErrorDefine.Success:
				OnClickClose();
				break;
			case NetErrorDefine.FriendDeleteCountOver:
				string str = string.Format(LocalizationManager.Instance.GetText("친구삭제는 하루 {0}회만 가능합니다."), (1));
				PopupDialogManager.Instance.Add(str);
				break;
    		case NetErrorDefine.Unknown:
    			break;		
		}
	}	
	
	
	private void OnClickClose()
	{
		LobbyMain.Instance.OnCloseBox(gameObject);
	}
	
	public void SetUserInfo(UserInfo info)
	{
		m_userInfo = info;
		m_titleLabel.text = m_userInfo.m_nickname;
		string name = m_userInfo.m_lastPlayCharName;
		// A null or empty last-played character name falls back to a localized placeholder.
		if (name == null || name.Length == 0) {
			name = LocalizationManager.Instance.GetText("이름을 지어주세요");
		}			
		m_nameLabel.text = name;
		
		m_levelLabel.OnChangeValue(m_userInfo.m_level);
		m_bestPointLabel.OnChangeValue(m_userInfo.m_bestGamePoint);
		m_totalRankLabel.OnChangeValue(m_userInfo.m_totalRank);
		
		
		// The player's own card shows the present point row and hides remove; it relies on the
		// info for the player's own guid being a Server.PlayerInfo.
		if (info.m_guid == ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_guid)
		{
			m_point.SetActive(true);			
			m_bottomLabel.OnChangeValue(((Server.PlayerInfo)m_userInfo).m_presentPoint);
			m_removeButton.SetActive(false);
		}
		else
		{
			m_point.SetActive(false);	
			// Any other user is treated as a FriendInfo; only Normal friends get the remove
			// button.
			switch (((FriendInfo)info).m_friendType) {
				case FriendInfo.FriendType.Normal:
					m_removeButton.SetActive(true);
					break;
				default:
					m_removeButton.SetActive(false);
					break;
			}		
		}
		m_characterAnimation.SetCharacter(PlayerCharacterManager.Instance.GetCharacter(m_userInfo.m_lastPlayCharType));
		m_characterAnimation.SetPet(PetCharacterManager.Instance.GetCharacter(m_userInfo.m_lastPlayPetType));
		m_faceTexture.SetUrl(m_userInfo.m_pictureURL);
	}
}
