/*
 * Queues popup requests (messages, URLs, presents and modal dialogs) in first-in, first-out lists.
 * Outside the "GamePlay" scene, each frame it passes the next URL and the next modal to their
 * dialog whenever that dialog is inactive. Awake creates the URL and modal dialog objects from
 * Resources and keeps them across scene loads, along with the manager. CheckEnoughProperty
 * compares a balance with a cost. When the balance is short, it saves any open modal into
 * PanelManager and queues a prompt whose yes action opens the matching shop and whose no action
 * queues the saved modal again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupDialogManager : MonoBehaviour
{
	private static PopupDialogManager m_instance = null;
	
	public static PopupDialogManager Instance
	{
		get
		{
			if( m_instance == null )
			{
				m_instance = FindObjectOfType( typeof( PopupDialogManager ) ) as PopupDialogManager;
				
				if( m_instance == null )
				{
					m_instance = new GameObject( "PopupDialogManager", typeof( PopupDialogManager ) ).GetComponent<PopupDialogManager>();
				}
			}
			
			return m_instance;
		}
	}

	private GameObject m_popupMessegeDialog = null;
	private GameObject m_popupURLDialog = null;
	private GameObject m_modalDialog = null;
	private GameObject m_popupPresentDialog = null;
	private GameObject m_popupPauseDialog = null;
	private GameObject m_popupRelyDialog = null;

	/// <summary>
	/// The first node of each queue is shown next and removed once it is handed to its dialog.
	/// </summary>
	public LinkedList<PopupDialogMessege> m_messeges { get; internal set; }
	public LinkedList<string> m_popupURLs { get; internal set; }
	public LinkedList<Server.PresentInfo> m_popupPresentInfos { get; internal set; }
	public LinkedList<ModalDialogInfo> m_modalDialogs { get; internal set; }

	/// <summary>
	/// Dialog most recently given an item; SaveCurrentPopup checks it.
	/// </summary>
	public GameObject m_currentDialog { get; internal set; }

	public void Blink()
	{
	}
	
	/// <summary>
	/// Creates the queues and instantiates the URL and modal prefabs, keeping all three objects
	/// alive across scene loads.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad( gameObject );

		m_messeges = new LinkedList<PopupDialogMessege>();
		m_popupPresentInfos = new LinkedList<Server.PresentInfo>();

		m_popupURLs = new LinkedList<string>();
		m_popupURLDialog = (GameObject)Instantiate( Resources.Load( "PopupDialog/PopupURLDialog", typeof( GameObject ) ) );
		DontDestroyOnLoad( m_popupURLDialog );

		m_modalDialogs = new LinkedList<ModalDialogInfo>();
		m_modalDialog = (GameObject)Instantiate( Resources.Load( "PopupDialog/ModalDialog", typeof( GameObject ) ) );
		DontDestroyOnLoad( m_modalDialog );
	}

	/// <summary>
	/// A dialog is fed only while it is inactive, so each queued item waits until the previous one
	/// closes. Nothing is shown during "GamePlay", and queued items stay queued until another scene
	/// loads.
	/// </summary>
	void Update()
	{
		if( Application.loadedLevelName == "GamePlay" )
			return;

		if( m_popupURLDialog.activeInHierarchy == false )
			ShowURLDialog();

		if( m_modalDialog.activeInHierarchy == false )
			ShowModalDialog();
	}

	/// <summary>
	/// Gives the first message to its dialog, which activates itself, then removes it. The present,
	/// URL and modal versions follow the same pattern.
	/// </summary>
	private void ShowMessegeDialog()
	{
	
		if( m_messeges.Count > 0 )
		{
			m_popupMessegeDialog.GetComponent<PopupMessegeDialog>().AddMessege( m_messeges.First.Value );
			m_currentDialog = m_popupMessegeDialog;
			
			m_messeges.RemoveFirst();
		}
	}

	private void ShowPresentDialog()
	{
		if( m_popupPresentInfos.Count > 0 )
		{
			m_popupPresentDialog.GetComponent<PopupPresentDialog>().AddPresent( m_popupPresentInfos.First.Value );
			m_currentDialog = m_popupPresentDialog;
			
			m_popupPresentInfos.RemoveFirst();
		}
	}

	private void ShowURLDialog()
	{
		if( m_popupURLs.Count > 0 )
		{
			m_popupURLDialog.GetComponent<PopupURLDialog>().AddURL( m_popupURLs.First.Value );
			m_currentDialog = m_popupURLDialog;
			
			m_popupURLs.RemoveFirst();
		}
	}

	public void AddMessege( PopupDialogMessege messege )
	{
		m_messeges.AddLast( messege );
	}

	public void AddMessege( string title, string text )
	{
		m_messeges.AddLast( new PopupDialogMessege( title, text ) );
	}

	public void AddMessege( string text )
	{
		m_messeges.AddLast( new PopupDialogMessege( "알림", text ) );
	}

	public void AddURL( string url )
	{
		m_popupURLs.AddLast( url );
	}

	public void AddPresent( Server.PresentInfo info )
	{
		m_popupPresentInfos.AddLast( info );
	}

	/// <summary>
	/// Shorthand for an OK-only modal.
	/// </summary>
	public void Add( string text )
	{
		AddModalDialog( new ModalDialogInfo( text, ModalDialogInfo.ButtonType.OK_ONLY ) );
	}

	public void AddModalDialog( ModalDialogInfo modalDialogInfo )
	{
		m_modalDialogs.AddLast( modalDialogInfo );
	}

	/// <summary>
	/// Coroutine that queues the modal, then checks every 0.1 seconds until either button flag on
	/// the info is set. A caller can yield on it to wait for the answer.
	/// </summary>
	public IEnumerator AddModalDialogAsync( ModalDialogInfo modalDialogInfo )
	{
		m_modalDialogs.AddLast( modalDialogInfo );

		while( true )
		{
			yield return new WaitForSeconds( 0.1f );

			if( modalDialogInfo.m_clickedYesButton || modalDialogInfo.m_clickedNoButton )
				break;
		}
	}
	
	private void ShowModalDialog()
	{
		if( m_modalDialogs.Count > 0 )
		{
			m_modalDialog.GetComponent<ModalDialog>().ShowDialog( m_modalDialogs.First.Value );
			m_currentDialog = m_modalDialog;
			
			m_modalDialogs.RemoveFirst();
		}
	}

	/// <summary>
	/// Keeps the open modal's info in PanelManager so it can be queued again when returning from
	/// the shop. A current dialog without a ModalDialog is not kept.
	/// </summary>
	private void SaveCurrentPopup()
	{
		if( m_currentDialog != null && m_currentDialog.activeInHierarchy && m_currentDialog.GetComponent<ModalDialog>() != null )
		{
			PanelManager.Instance.SaveCurrentPopupInfo( m_currentDialog.GetComponent<ModalDialog>().m_info );
		}
	}

	/// <summary>
	/// Shortfall from the last failed cash check, read later by DirectBuyCash.
	/// </summary>
	private int needCash;
	/// <summary>
	/// Returns true when the balance covers count or the type is none of the four checked. For
	/// example, 7 cash against a cost of 20 sets needCash to 13, queues a prompt and returns false.
	/// A POINT shortfall shows only an OK notice with no shop action.
	/// </summary>
	public bool CheckEnoughProperty( ShopInfo.ShopType type, int count )
	{
		switch( type )
		{
		case ShopInfo.ShopType.cash:
		{
			if( ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_cash < count )
			{
				needCash = count - ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_cash;
				SaveCurrentPopup();
				
				// The pay type chooses the yes action: a direct purchase for CHINAMOBILE,
				// otherwise only opening the sapphire shop.
				if (MAndroidManager.Instance.m_currentPaytype == MAndroidManager.PayType.CHINAMOBILE ) {
					Instance.AddModalDialog( new ModalDialogInfo( LocalizationManager.Instance.GetText( "사파이어가 부족합니다.\n충전하러 가시겠습니까?" ), DirectBuyCash, PanelManager.Instance.ShowLastPopup, ModalDialogInfo.ButtonType.NORMAL ) );
				} else {
					Instance.AddModalDialog( new ModalDialogInfo( LocalizationManager.Instance.GetText( "사파이어가 부족합니다.\n충전하러 가시겠습니까?" ), PanelManager.Instance.ChangeSapphireShopPanel, PanelManager.Instance.ShowLastPopup, ModalDialogInfo.ButtonType.NORMAL ) );
				}
				
				return false;
			}
		}
			break;
		case ShopInfo.ShopType.coin:
		{
			if( ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_coin < count )
			{
				SaveCurrentPopup();
				Instance.AddModalDialog( new ModalDialogInfo( LocalizationManager.Instance.GetText( "코인이 부족합니다.\n충전하러 가시겠습니까?" ), PanelManager.Instance.ChangeCoinShopPanel, PanelManager.Instance.ShowLastPopup, ModalDialogInfo.ButtonType.NORMAL ) );
				return false;
			}
		}
			break;
		case ShopInfo.ShopType.heart:
		{
			if( ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_heart < count )
			{
				SaveCurrentPopup();
				Instance.AddModalDialog( new ModalDialogInfo( LocalizationManager.Instance.GetText( "하트가 부족합니다.\n충전하러 가시겠습니까?" ), PanelManager.Instance.ChangeHeartShopPanel, PanelManager.Instance.ShowLastPopup, ModalDialogInfo.ButtonType.NORMAL ) );
				return false;
			}
		}
			break;
		case ShopInfo.ShopType.POINT:
		{
			if( ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_presentPoint < count )
			{
				SaveCurrentPopup();
				Instance.AddModalDialog( new ModalDialogInfo( LocalizationManager.Instance.GetText( "어쩌죠~ 포인트가 부족하네요!" ), (ModalDialog.OnYesFunction)null, (ModalDialog.OnNoFunction)null, ModalDialogInfo.ButtonType.OK_ONLY ) );

				return false;
			}
		}
			break;
		}

		return true;
	}

	/// <summary>
	/// Opens the cash shop, then calls BuyCashItem with an amount picked from the shortfall: 30
	/// above 25, 15 above 10, 6 above 5, otherwise 4. For example, a needCash of 13 calls
	/// BuyCashItem(15).
	/// </summary>
	private void DirectBuyCash()
	{
		PanelManager.Instance.ChangeSapphireShopPanel();
		
		if( needCash > 50 )
		{
		}
		else if( needCash > 25 )
		{
			PanelManager.Instance.GetGameObjectInHierachy( "ShopDialog" ).GetComponent<ShopDialog>().BuyCashItem( 30 );
		}
		else if( needCash > 10 )
		{
			PanelManager.Instance.GetGameObjectInHierachy( "ShopDialog" ).GetComponent<ShopDialog>().BuyCashItem( 15 );
		}
		else if( needCash > 5 )
		{
			PanelManager.Instance.GetGameObjectInHierachy( "ShopDialog" ).GetComponent<ShopDialog>().BuyCashItem( 6 );
		}
		else
		{
			PanelManager.Instance.GetGameObjectInHierachy( "ShopDialog" ).GetComponent<ShopDialog>().BuyCashItem( 4 );
		}
	}
}
