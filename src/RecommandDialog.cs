/*
 * Takes the ID of a recommending friend and sends it to the server, or lets the player skip.
 * Success and skip both reach OnSuccess after a confirmation dialog. OnSuccess continues the
 * current scene's flow, records RECOMMAND_DIALOG_OPENED and hides the dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecommandDialog : ButtonClickHandler
{
	public GameObject m_okButton;
	public GameObject m_skipButton;
	public UILabel m_inputLabel;

	private static Dictionary<string, int> gm;
	void Start()
	{
		RegisterButtonClickFuntion(m_okButton, OnClickSaveButton);
		RegisterButtonClickFuntion(m_skipButton, OnClickSkipButton);
	}

	void OnEnable()
	{
	}

	void Update()
	{

	}

	private void OnClickSaveButton()
	{
		// An empty entry only shows a prompt and sends nothing.
		if(m_inputLabel.text == string.Empty)
		{
			PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText("추천 받은 아이디를 입력해주세요"));
		}
		else
		{
			ApplicationManager.Instance.m_gameNetClient.RequestFriedRecommand(new GameNetClient.RequestInfo(RequestDelegate, true, true), m_inputLabel.text);
		}

	}

	private void OnClickSkipButton()
	{
		PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("설정창에서 다시 입력할수 있습니다."), OnSuccess, null, ModalDialogInfo.ButtonType.OK_ONLY));
	}

	private void RequestDelegate(Server.NetErrorDefine netErrorDefine)
	{
		switch(netErrorDefine)
		{
		case Server.NetErrorDefine.Success:
		{
			PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("추천 성공!! 게임이 시작됩니다."), OnSuccess, null, ModalDialogInfo.ButtonType.OK_ONLY));
		}
			break;
		// A wrong ID asks for a new entry and keeps the dialog open; the other listed errors do
		// nothing.
		case Server.NetErrorDefine.RecommandFriendNotFound:
		{
			PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText("아이디가 잘못되었습니다.\n다시 입력하여 주세요"));
		}
			break;
		case Server.NetErrorDefine.AlreadyRecommand:
			break;
		case Server.NetErrorDefine.Unknown:
			break;
		
		}

	}

	private void OnSuccess()
	{
		// In the Login scene this starts the game, and in the Lobby it refreshes the option
		// panel's recommend-friend button. Any other scene only records the preference and hides
		// the dialog.
		switch(Application.loadedLevelName)
		{
			case "Login":
				LogInPanel.Instance.StartGame();break;
			case "Lobby":
				OptionPanel.Instance.CheckRecommandFriendButton();break;

		}

		PlayerPrefs.SetString("RECOMMAND_DIALOG_OPENED", "true");
		gameObject.SetActive(false);

	}

}
