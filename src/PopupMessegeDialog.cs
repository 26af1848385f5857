/*
 * Holds a titled message and the dialog that shows it. PopupDialogManager passes dequeued messages
 * to AddMessege, which activates the dialog if needed and writes the title and text into its
 * labels. The count label shows, each frame, how many messages are still queued.
 */
using UnityEngine;

public class PopupDialogMessege
{
	public string m_title;
	public string m_messege;
	public bool m_isChecked;

	public PopupDialogMessege( string title, string messege )
	{
		m_title = title;
		m_messege = messege;
		m_isChecked = false;
	}
}

public class PopupMessegeDialog : ButtonClickHandler
{
	public GameObject m_ok;
	public GameObject m_title;
	public GameObject m_messege;
	public GameObject m_messegeCount;

	private PopupDialogMessege m_currentMessege;


	void Awake()
	{
		RegisterButtonClickFuntion( m_ok, OnClickOkButton );
	}

	void Update()
	{
		m_messegeCount.GetComponent<UILabel>().text = PopupDialogManager.Instance.m_messeges.Count + string.Empty;
	}

	/// <summary>
	/// Closing is left to the UIEffectPop close effect rather than a direct deactivation.
	/// </summary>
	private void OnClickOkButton()
	{
		GetComponent<UIEffectPop>().OnCloseDialog();
	}

	public void AddMessege( PopupDialogMessege messege )
	{
		if( gameObject.activeInHierarchy == false )
		{
			gameObject.SetActive( true );
		}

		ShowMessege( messege );
	}

	private void ShowMessege( PopupDialogMessege messege )
	{
		m_currentMessege = messege;
		m_title.GetComponent<UILabel>().text = messege.m_title;
		m_messege.GetComponent<UILabel>().text = messege.m_messege;
	}
}
