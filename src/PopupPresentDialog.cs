/*
 * Shows a queued present as one of the preset treasure objects, chosen by matching the present's
 * icon index to a Treasure type, with its count written on the treasure's child "Label". Disabling
 * the dialog hides every treasure, so only the matching one is visible the next time.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupPresentDialog : ButtonClickHandler
{
	public GameObject m_ok;
	public GameObject m_messegeCount;

	public List<GameObject> TreasureList;

	private Server.PresentInfo m_presentInfo;
	
	void Awake()
	{
		RegisterButtonClickFuntion( m_ok, OnClickOkButton );
	}

	void Update()
	{
		m_messegeCount.GetComponent<UILabel>().text = PopupDialogManager.Instance.m_popupPresentInfos.Count + string.Empty;
	}
	
	private void OnClickOkButton()
	{
		GetComponent<UIEffectPop>().OnCloseDialog();
	}
	
	void OnDisable()
	{
		foreach( GameObject t in TreasureList)
		{
			t.SetActive( false );
		}

	}

	public void AddPresent( Server.PresentInfo info )
	{
		if( gameObject.activeInHierarchy == false )
		{
			gameObject.SetActive( true );
		}
		
		ShowMessege( info );
	}
	
	private void ShowMessege( Server.PresentInfo info )
	{
		m_presentInfo = info;

		SetItem( info );
	}

	/// <summary>
	/// Returns the first treasure whose type, cast to int, equals the icon index, or null.
	/// </summary>
	private GameObject FindItem( Server.PresentInfo info )
	{
		int iconIndex = info.GetIconIndex();

		foreach( GameObject t in TreasureList )
		{
			if( (int)t.GetComponent<Treasure>().m_type == iconIndex)
				return t;
		}

		return null;
	}

	private void SetItem( Server.PresentInfo info )
	{
		GameObject item = FindItem( info );


		// A present with no matching treasure leaves nothing shown.
		if( item == null )
			return;

		item.transform.FindChild( "Label" ).GetComponent<UILabel>().text = "x " + info.m_count;

		item.SetActive( true );
	}
}
