/*
 * Shows a queued URL in its web view child. Closing plays the close effect and tells
 * LobbyPopupManager that the event-page popup has ended.
 */
using UnityEngine;

public class PopupURLDialog : ButtonClickHandler
{
	public GameObject m_close;
	public GameObject m_webView;
	
	private string m_currentURL;
	
	void Awake()
	{
		RegisterButtonClickFuntion( m_close, OnClickCloseButton );
	}

	void Update()
	{
	}

	private void OnClickCloseButton()
	{
		GetComponent<UIEffectPop>().OnCloseDialog();

		LobbyPopupManager.Instance.EndPopup( LobbyPopupManager.PopupList.EVENT_PAGE );
	}
	
	/// <summary>
	/// PopupDialogManager calls this only while the dialog is inactive, so it activates the dialog
	/// and loads the URL.
	/// </summary>
	public void AddURL( string url )
	{
		if( gameObject.activeInHierarchy == false )
		{
			gameObject.SetActive( true );
		}
		
		ShowDialog( url );
	}
	
	private void ShowDialog( string url )
	{
		m_currentURL = url;
		m_webView.GetComponent<WebView>().SetURL( m_currentURL );
	}
}
