/*
 * Dialog for posting text to the display board. It shows the registration cost from server data,
 * checks the player's coins and the text length, and sends the request through the network client.
 * Failures are reported as queued popup messages.
 */
using UnityEngine;

public class TextRegisterDialog : ButtonClickHandler
{
	public GameObject m_closeButton;
	public GameObject m_registerButton;
	public GameObject m_inputBox;

	private UILabel m_inputLabel = null;

	void Start()
	{
		RegisterButtonClickFuntion( m_closeButton, OnClickCloseButton );
		RegisterButtonClickFuntion( m_registerButton, OnClickRegisterButton );

		m_registerButton.transform.FindChild( "CostLabel" ).GetComponent<UILabel>().text = string.Empty + Server.ServerData.Instance.m_displayBoard.m_registerCost;

		m_inputLabel = m_inputBox.transform.FindChild( "Label" ).GetComponent<UILabel>();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	private void OnClickCloseButton()
	{
		GetComponent<UIEffectPop>().OnCloseDialog();
	}

	/// <summary>
	/// With too few coins, it queues a failure message and closes. With enough coins, it closes
	/// only after the text passes CheckText, and otherwise stays open.
	/// </summary>
	private void OnClickRegisterButton()
	{
		if( ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_coin < Server.ServerData.Instance.m_displayBoard.m_registerCost )
		{
			PopupDialogManager.Instance.AddMessege( new PopupDialogMessege( "실패", "코인이 부족합니다." ) );
			gameObject.SetActive( false );
		}
		else
		{
			string messege = m_inputLabel.text;

			if( CheckText( messege ) )
			{
				ApplicationManager.Instance.m_gameNetClient.RequestRegisterDisplayBoard( messege );

				gameObject.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Accepts up to 29 characters. A length of 30 or more queues a failure message and returns
	/// false.
	/// </summary>
	private bool CheckText( string messege )
	{
		if( messege.Length < 30 )
		{
			return true;
		}
		else
		{
			PopupDialogManager.Instance.AddMessege( new PopupDialogMessege( "실패", "30자 이내로 적어주세요~" ) );
			return false;
		}
	}
}
