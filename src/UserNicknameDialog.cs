/*
 * Asks for a nickname and sends it to the server. Enabling it when the player already has a
 * nickname hides it at once and shows the game result instead. Rejected input shows an error whose
 * OK calls SetNickName. That reopens the dialog, or finishes naming on the login panel once
 * WeiboManager reports a login.
 */
using UnityEngine;

public class UserNicknameDialog : ButtonClickHandler
{

	public GameObject m_saveButton;
	public UILabel m_inputLabel;

	private short m_id;

	void Start()
	{
		RegisterButtonClickFuntion(m_saveButton, OnClickSaveButton);
	}

	void OnEnable()
	{
		string nickName = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_nickname;
		if (nickName == null || nickName.Length <= 0)
		{
			return;
		}
		else
		{
			GameResultManager.Instance.gameObject.SetActive(true);
			gameObject.SetActive(false);
		}
	}

	void Update()
	{

	}

	public void SetNickName()
	{
		if(WeiboManager.Instance.isLogin == false)
		{
			gameObject.SetActive(true);
		}
		else
		{
			LogInPanel.Instance.OnFinishNaming();
		}
	}

	private void OnClickSaveButton()
	{
		// Null, empty or whitespace-only text is rejected, as is anything over 8 characters:
		// "abcdefghi" (9) fails, while "abcdefgh" passes.
		if (m_inputLabel.text == null || m_inputLabel.text == string.Empty || m_inputLabel.text.Trim().Length <= 0)
		{
			PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("별명은 비워놓을수 없습니다."), SetNickName, null, ModalDialogInfo.ButtonType.OK_ONLY));
			gameObject.SetActive(false);
		}
		else if (m_inputLabel.text.Length > 8)
		{
			PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("8자 안으로 해주세요~"), SetNickName, null, ModalDialogInfo.ButtonType.OK_ONLY));
			gameObject.SetActive(false);
		}
		else
		{
			ApplicationManager.Instance.m_gameNetClient.RequestNickname(new GameNetClient.RequestInfo(RequestDelegate, false, false), m_inputLabel.text);
			if (Application.loadedLevelName == "GameResult")
			{
				GameResultManager.Instance.gameObject.SetActive(true);
			}
			gameObject.SetActive(false);
		}

	}

	private void RequestDelegate(Server.NetErrorDefine netErrorDefine)
	{
	}
}
