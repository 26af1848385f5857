/*
 * Shows one UI panel at a time under "UI Root" and keeps a stack of panel names so the back key
 * can step back through them. Every panel and dialog is found by name on each use through
 * GetGameObjectInHierachy. ChangePanel pushes the outgoing panel and backPanel pops it, and
 * reaching "LobbyMain" resets the stack to that one entry. The shop entry points hide any open
 * dialog into m_lastPopup so backPanel can restore it, and a modal saved through
 * SaveCurrentPopupInfo is queued again by ShowLastPopup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelManager : MonoBehaviour
{
	private static PanelManager m_instance = null;

	/// <summary>
	/// Lazily resolves the singleton: the first PanelManager found in the scene, otherwise a new
	/// GameObject carrying one. Unity's overloaded null check means a destroyed instance is looked
	/// up again.
	/// </summary>
	public static PanelManager Instance
	{
		get
		{
			if( m_instance == null )
			{
				m_instance = FindObjectOfType( typeof( PanelManager ) ) as PanelManager;
				
				if( m_instance == null )
				{
					m_instance = new GameObject( "PanelManager", typeof( PanelManager ) ).GetComponent<PanelManager>();
				}
			}
			
			return m_instance;
		}
	}

	/// <summary>
	/// Stack of panel names; the last node is where backPanel returns.
	/// </summary>
	private LinkedList<string> m_panelList = new LinkedList<string>();

	/// <summary>
	/// Must name a GameObject under "UI Root", because panels are activated and hidden by name.
	/// </summary>
	private string m_currentPanel = "LobbyMain";
	/// <summary>
	/// Dialog opened through ShowDialog or ShowCharacterNameDialog; the back key closes it before
	/// any panel changes.
	/// </summary>
	private GameObject m_currentDialog = null;

	/// <summary>
	/// Modal info kept while the shop is open; ShowLastPopup queues it once and clears it.
	/// </summary>
	private ModalDialogInfo m_currentModalDialogInfo = null;

	private GameObject m_lastPopup = null;

	/// <summary>
	/// Shop tab remembered when ChangePanel reopens "ShopDialog" on itself; NONE means there is
	/// nothing to restore.
	/// </summary>
	private ShopInfo.ShopType m_beforeShopType;

	/// <summary>
	/// Returns the first descendant of "UI Root", inactive ones included, whose name matches
	/// exactly. It returns null when there is no UI Root or no match, and each call walks the whole
	/// hierarchy again.
	/// </summary>
	public GameObject GetGameObjectInHierachy( string name )
	{	
		if( GameObject.Find( "UI Root" ) == null)
		{
			return null;
		}

		Transform[] children = GameObject.Find( "UI Root" ).GetComponentsInChildren<Transform>( true );

		foreach( Transform child in children )
		{
			if( child.gameObject.name == name )
				return child.gameObject;
		}

		return null;
	}

	public void SetLoadingPanel( bool value )
	{
		GameObject loading = GetGameObjectInHierachy( "Loading" );

		if( loading != null )
			loading.SetActive( value );
	}

	/// <summary>
	/// Hides the backdrop, the current panel and the top bar, then fills the result dialog and
	/// starts it. The other overloads differ only in the result data they pass on.
	/// </summary>
	public void ShowGambleResult( GambleResultDialog.GambleType gambleType, Server.PresentInfo info )
	{
		SetPanelForGamble( false );

		GameObject obj = GetGameObjectInHierachy( "GambleResultDialog" );

		obj.GetComponent<GambleResultDialog>().SetGambleResult( gambleType, info );
		obj.GetComponent<GambleResultDialog>().StartShow();
	}

	public void ShowGambleResult( GambleResultDialog.GambleType gambleType, Jewelry jewelry, bool isLevelup, long coin )
	{
		SetPanelForGamble( false );
		
		GameObject obj = GetGameObjectInHierachy( "GambleResultDialog" );
		
		obj.GetComponent<GambleResultDialog>().SetGambleResult( gambleType, jewelry, isLevelup, coin );
		obj.GetComponent<GambleResultDialog>().StartShow();
	}

	public void ShowGambleResult( GambleResultDialog.GambleType gambleType, PetCharacter character, bool isLevelup, long coin )
	{
		SetPanelForGamble( false );
		
		GameObject obj = GetGameObjectInHierachy( "GambleResultDialog" );
		
		obj.GetComponent<GambleResultDialog>().SetGambleResult( gambleType, character, isLevelup, coin );
		obj.GetComponent<GambleResultDialog>().StartShow();
	}

	public void ShowGambleResult( GambleResultDialog.GambleType gambleType, long coin )
	{
		SetPanelForGamble( false );

		GameObject obj = GetGameObjectInHierachy( "GambleResultDialog" );
		
		obj.GetComponent<GambleResultDialog>().SetGambleResult( gambleType, coin );
		obj.GetComponent<GambleResultDialog>().StartShow();
	}

	/// <summary>
	/// Hides the result dialog and shows again the three objects that SetPanelForGamble hid.
	/// </summary>
	public void EndGamebleResult()
	{
		GameObject obj = GetGameObjectInHierachy( "GambleResultDialog" );

		obj.SetActive( false );
		SetPanelForGamble( true );
	}

	/// <summary>
	/// m_currentPanel is read at the time of the call, so whichever panel is current then is the
	/// one toggled.
	/// </summary>
	private void SetPanelForGamble( bool value )
	{
		GetGameObjectInHierachy( "LastBackground" ).SetActive( value );
		GetGameObjectInHierachy( m_currentPanel ).SetActive( value );
		GetGameObjectInHierachy( "LobbyTop" ).SetActive( value );
	}

	/// <summary>
	/// An active dialog is hidden and remembered so backPanel can restore it after leaving the
	/// shop. The heart and sapphire variants follow the same steps with a different tab.
	/// </summary>
	public void ChangeCoinShopPanel()
	{
		if( m_currentDialog != null && m_currentDialog.activeInHierarchy )
		{
			m_lastPopup = m_currentDialog;
			m_lastPopup.SetActive( false );
		}

		ChangePanel( "ShopDialog" );

		GetGameObjectInHierachy( "ShopDialog" ).GetComponent<ShopDialog>().SetType( ShopInfo.ShopType.coin );
	}

	public void ChangeHeartShopPanel()
	{
		if( m_currentDialog != null && m_currentDialog.activeInHierarchy )
		{
			m_lastPopup = m_currentDialog;
			m_lastPopup.SetActive( false );
		}
		
		ChangePanel( "ShopDialog" );
		
		GetGameObjectInHierachy( "ShopDialog" ).GetComponent<ShopDialog>().SetType( ShopInfo.ShopType.heart );
	}

	public void ChangeSapphireShopPanel()
	{
		if( m_currentDialog != null && m_currentDialog.activeInHierarchy )
		{
			m_lastPopup = m_currentDialog;
			m_lastPopup.SetActive( false );
		}
		
		ChangePanel( "ShopDialog" );
		
		GetGameObjectInHierachy( "ShopDialog" ).GetComponent<ShopDialog>().SetType( ShopInfo.ShopType.cash );
	}

	/// <summary>
	/// Asking for the panel already shown does nothing, except for "ShopDialog": its current tab is
	/// saved and the shop is pushed again, so back returns to the former tab.
	/// </summary>
	public void ChangePanel( string name )
	{
		if( m_currentPanel == name )
		{
			if( m_currentPanel == "ShopDialog" )
			{
				m_beforeShopType = GetGameObjectInHierachy( "ShopDialog" ).GetComponent<ShopDialog>().m_type;
			}
			else
			{
				return;
			}
		}

		// The outgoing panel is pushed before it is hidden. For example, LobbyMain → A → B leaves
		// the stack as [LobbyMain, A] with B current.
		m_panelList.AddLast( m_currentPanel );
		
		GetGameObjectInHierachy( m_currentPanel ).SetActive( false );
		
		GetGameObjectInHierachy( name ).SetActive( true );
		
		m_currentPanel = name;

		if( m_currentPanel == "LobbyMain" )
		{
			m_panelList.Clear();
			m_panelList.AddLast( "LobbyMain" );
		}
	}
	
	/// <summary>
	/// Performs one back step and returns false only when LobbyMain is current and no gamble result
	/// is showing. Any saved modal is queued first, whichever branch runs.
	/// </summary>
	public bool backPanel()
	{
		ShowLastPopup();

		// While a gamble result is showing, the stack is popped into m_currentPanel but the popped
		// panel is not activated here.
		if( GetGameObjectInHierachy( "GambleResultDialog" ).activeInHierarchy )
		{
			GetGameObjectInHierachy( m_currentPanel ).SetActive( false );

			if( m_panelList.Count > 0 )
			{
				m_currentPanel = m_panelList.Last.Value;
				m_panelList.RemoveLast();
			}

			if( m_currentPanel == "LobbyMain" )
			{
				m_panelList.Clear();
				m_panelList.AddLast( "LobbyMain" );
			}

			return true;
		}
		else if( m_currentPanel != "LobbyMain" )
		{
			// The normal step hides the current panel, shows the last stacked one, makes it
			// current and pops it.
			GetGameObjectInHierachy( m_currentPanel ).SetActive( false );
			
			GetGameObjectInHierachy( m_panelList.Last.Value ).SetActive( true );
			
			m_currentPanel = m_panelList.Last.Value;
			m_panelList.RemoveLast();

			if( m_currentPanel == "LobbyMain" )
			{
				m_panelList.Clear();
				m_panelList.AddLast( "LobbyMain" );
			}

			// Landing on the shop restores the saved tab. With no saved tab, the recursive call
			// steps back once more, past the shop.
			if( m_currentPanel == "ShopDialog" )
			{
				if( m_beforeShopType != ShopInfo.ShopType.NONE )
				{
					GetGameObjectInHierachy( m_currentPanel ).GetComponent<ShopDialog>().SetType( m_beforeShopType );
					m_beforeShopType = ShopInfo.ShopType.NONE;
				}
				else
				{
					backPanel();
				}

				return true;
			}

			// The dialog hidden on entering the shop is restored only when the step lands on a
			// panel other than the shop.
			if( m_lastPopup != null )
			{
				m_lastPopup.SetActive( true );
				m_lastPopup = null;
			}

			return true;
		}

		return false;
	}

	public void ShowLastPopup()
	{
		if( m_currentModalDialogInfo != null )
		{
			PopupDialogManager.Instance.AddModalDialog( m_currentModalDialogInfo );
			m_currentModalDialogInfo = null;
		}
	}

	public void SaveCurrentPopupInfo( ModalDialogInfo info )
	{
		m_currentModalDialogInfo = info;
	}

	/// <summary>
	/// Records the shown dialog as current so the back key closes it first.
	/// </summary>
	public GameObject ShowDialog( string text )
	{
		m_currentDialog = GetGameObjectInHierachy( text );

		m_currentDialog.SetActive( true );

		return m_currentDialog;
	}

	/// <summary>
	/// Records the dialog as current and sets its name, but does not activate it.
	/// </summary>
	public GameObject ShowCharacterNameDialog( short id )
	{
		m_currentDialog = GetGameObjectInHierachy( "CharacterNameDialog" );
		
		m_currentDialog.GetComponent<CharacterNameDialog>().SetCharacterName( id );

		return m_currentDialog;
	}


	/// <summary>
	/// Closes the current dialog if it is active, otherwise steps back through the panels; the
	/// result tells whether the key was handled.
	/// </summary>
	public bool OnBackKeyDown()
	{
		if( m_currentDialog != null && m_currentDialog.activeInHierarchy )
		{
			m_currentDialog.SetActive( false );
			return true;
		}
		else
		{
			return backPanel();
		}
	}
}
