/*
 * Represents one shop entry: it builds a ShopInfo from a type and index, draws it, and runs the
 * purchase when its button is clicked. Coin and heart entries check the cash balance first, then
 * request the server directly. Cash entries wait for ShopDialog to be ready. They then go to
 * Google Play by SKU index, or, for country code ch, to BillingManager or a remaining-cash
 * request. Every server reply comes back through RequestDelegate. It reports success, retries slow
 * cash confirmations with growing delays, clears BillingManager's pending request and unlocks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Server;

public class ShopBox : ButtonClickHandler
{
	public GameObject m_buyButton;

	public UISprite m_itemIconSprite;
	
	public UISprite m_costIconSprite;
	public UILabel m_costLabel;

	public PointLabel m_takeLabel;
	public EventObject m_eventObject;
	
	public ShopTag m_shopTag;
	public UISprite m_backsprite;
	public GameObject m_normal;
	public Item30 m_item30;
	int retryCount = 0;
	/// <summary>
	/// Seconds to wait before each retry; its length of five caps the retries, and the third retry
	/// waits 10 seconds.
	/// </summary>
	int[] retryDelayTIme = new int[]{1,4,10,15,15};
	public ShopInfo m_shopInfo
	{
		get;
		set;
	}
	int m_index;
	public void SetShopInfo(ShopInfo.ShopType type, int index)
	{
		m_index = index;
		SetShopInfo(new ShopInfo(type, index));
		
	}
	/// <summary>
	/// Rebuilds ShopInfo from the current type and index so the display picks up fresh data.
	/// </summary>
	public void SetShopInfo()
	{
		SetShopInfo(new ShopInfo(m_shopInfo.m_type, m_shopInfo.m_index));
	}
	void SetShopInfo(ShopInfo shopInfo)
	{
		m_shopInfo = shopInfo;
		DisplayShop();
	}
	
	void Awake()
	{
		#region RegistButtonClickFunction
		RegisterButtonClickFuntion( m_buyButton, OnClickBuyButton );
		#endregion
	}
	void Start()
	{
		DisplayShop();
	}
	void Update()
	{
	}
	private bool isCanBuyItem = true;
	/// <summary>
	/// Blocks buying for the given seconds; BuyCash checks the flag only for country code ch.
	/// </summary>
	IEnumerator TimeCheck(float time)
	{
		isCanBuyItem = false;
		yield return new WaitForSeconds(time);
		isCanBuyItem = true;
	}
	public void OnClickBuyButton()
	{
		SoundManager.Instance.PlaySound("ui_item_buy");
		switch( m_shopInfo.m_type )
		{
			case ShopInfo.ShopType.cash:
				OnBuyItem();
				break;
			case ShopInfo.ShopType.coin:
				if( !PopupDialogManager.Instance.CheckEnoughProperty( ShopInfo.ShopType.cash, (int)m_shopInfo.m_cost ) )
					return;
				OnBuyItem();
				break;
			case ShopInfo.ShopType.heart:
				if( !PopupDialogManager.Instance.CheckEnoughProperty( ShopInfo.ShopType.cash, (int)m_shopInfo.m_cost ) )
					return;
				OnBuyItem();
				break;
		}
	}

	public void DisplayShop()
	{		
		m_shopTag.SetType(m_shopInfo.m_displayType);
		m_normal.SetActive(false);
		m_item30.gameObject.SetActive(false);
		// Only Normal and Monthly pay types are drawn; any other type leaves both groups hidden.
		if(m_shopInfo.m_paytype == Cash.PayType.Normal)
		{
			m_normal.SetActive(true);
			m_itemIconSprite.spriteName = string.Format("shop_{0}_{1}", m_shopInfo.m_type, m_shopInfo.m_id);
			m_itemIconSprite.MakePixelPerfect();
			m_buyButton.SetActive( m_shopInfo.IsCanBuyItem() );

			m_shopInfo.SetBackground(m_backsprite);

			m_shopInfo.SetGetCount(m_takeLabel, m_eventObject);
			
			m_shopInfo.SetCost(m_costLabel, m_costIconSprite);
		}
		else if( m_shopInfo.m_paytype == Cash.PayType.Monthly )
		{
			m_item30.gameObject.SetActive(true);
			m_shopInfo.SetBackground(m_backsprite);
			m_shopInfo.SetCost(m_costLabel, m_costIconSprite);
			// Monthly entries use the user's cash-buy flag instead of ShopInfo.IsCanBuyItem; when
			// buying is not possible, the remaining days are shown.
			bool IsCanBuyItem = ApplicationManager.Instance.m_gameNetClient.m_userCash.IsCashBuyPossible;
			m_buyButton.SetActive(IsCanBuyItem);

			if(ApplicationManager.Instance.m_gameNetClient.m_userCash.IsCashBuyPossible)
			{
				m_item30.SetOn();
			}
			else
			{
				m_item30.SetOff( ApplicationManager.Instance.m_gameNetClient.m_userCash.CashBuyRemain.Days );
			}
		}
	}
	void OnBuyItem()
	{
		switch( m_shopInfo.m_type )
		{
			case ShopInfo.ShopType.cash:
				// Locks before a possible wait, so the button cannot fire again while WaitReady
				// polls.
				Lock();
				if(ShopDialog.Instance.IsReadyBuyCash())
				{
					BuyCash();
				}
				else
				{
					StartCoroutine(WaitReady());
				}
				break;
			case ShopInfo.ShopType.coin:
				ApplicationManager.Instance.m_gameNetClient.RequestBuyCoin(
					new GameNetClient.RequestInfo( RequestDelegate, true, true ),
					(byte)m_shopInfo.m_id );
				break;
			case ShopInfo.ShopType.heart:
				ApplicationManager.Instance.m_gameNetClient.RequestBuyHeart(
					new GameNetClient.RequestInfo( RequestDelegate, true, true ),
					(byte)m_shopInfo.m_id );
				break;
			default:
				break;
		}
	}
	IEnumerator ReRequestCash()
	{
		Debug.Log("ReRequestCash");
		Lock();
		// retryCount is post-incremented, so the first retry waits retryDelayTIme[0], one second.
		yield return new WaitForSeconds(retryDelayTIme[retryCount++]);
		ApplicationManager.Instance.m_gameNetClient.RequestCashRemain(
			new GameNetClient.RequestInfo( RequestDelegate, true, false ),
			ShopDialog.GetFlatform(), (byte)(m_shopInfo.m_id));
	}
	public void RequestBuy( string productID, string orderID, string purchaseToken, string signature,string originalJson, byte flatform )
	{
		Lock();
		if(MAndroidManager.Instance.m_currentPaytype == MAndroidManager.PayType.CHINAMOBILE)
			StartCoroutine(TimeCheck(30));
		ApplicationManager.Instance.m_gameNetClient.RequestBuyCash(
			new GameNetClient.RequestInfo( RequestDelegate, true, true ),
			(byte)(m_shopInfo.m_id), System.Guid.Empty, productID, orderID, purchaseToken, signature, originalJson, flatform);

	}
	/// <summary>
	/// Handles every request this box sends, and is also handed to BillingManager.BuyItem.
	/// </summary>
	public void RequestDelegate( Server.NetErrorDefine netErrorDefine )
	{
		switch( netErrorDefine )
		{
			case NetErrorDefine.Success:
				ShopDialog.Instance.ResetUI( m_shopInfo.m_id );
				PopupDialogManager.Instance.Add( LocalizationManager.Instance.GetText("와우~ 구입에 성공했네요!") );
				switch(m_shopInfo.m_type)
				{
					case ShopInfo.ShopType.coin:
						ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "coin_buy",
							string.Format("{0}", m_shopInfo.m_itemCount));
						break;
					case ShopInfo.ShopType.heart:
						ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "heart_buy",
							string.Format("{0}", m_shopInfo.m_itemCount));
						break;
					case ShopInfo.ShopType.cash:
						ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.buy,
							string.Format("sapphire{0}", ServerData.Instance.m_shopData.GetCash(ShopDialog.GetFlatform(), (byte)(m_shopInfo.m_id)).CashValue), string.Empty);
						break;
				}
				break;
			case NetErrorDefine.InvalidPurchaseInfo:
				switch( m_shopInfo.m_type )
				{
					case ShopInfo.ShopType.cash:
						// Returns early to retry, which leaves the button locked and the
						// BillingManager request pending until a final result arrives.
						if(retryCount < retryDelayTIme.Length)
						{
							StartCoroutine(ReRequestCash());
							return;
						}
						else
						{
							ShopDialog.Instance.ResetUI( m_shopInfo.m_id );
							// Once five retries are used up, the counter resets and a localized
							// slow-response notice is shown.
							retryCount = 0;
							PopupDialogManager.Instance.Add( LocalizationManager.Instance.GetText("응답이 느립니다.\n언제든 다시 상품을 요청할 수 있습니다.") );
						}
						break;
				}
				break;
			case NetErrorDefine.NotArrived:
				switch( m_shopInfo.m_type )
				{
					case ShopInfo.ShopType.cash:
						if(retryCount < retryDelayTIme.Length)
						{
							StartCoroutine(ReRequestCash());
							return;
						}
						else
						{
							ShopDialog.Instance.ResetUI( m_shopInfo.m_id );
							retryCount = 0;
							PopupDialogManager.Instance.Add( LocalizationManager.Instance.GetText("응답이 느립니다.\n언제든 다시 상품을 요청할 수 있습니다.") );
						}
						break;
				}
				break;
			default:
				break;
		}
		// Reached on success, on exhausted retries and on every other result, so the next purchase
		// can begin.
		BillingManager.Instance.CompleteRequest();
		UnLock();
	}
	public void BuyCash()
	{
		ShopDialog.Instance.SetClickShopBox(this);
		if( LocalizationManager.Instance.GetContry() == "ch" )
		{
			if( ( !isCanBuyItem ) )
			{
				// Unlock is needed here because OnBuyItem locked before calling BuyCash.
				UnLock();
				PopupDialogManager.Instance.Add( LocalizationManager.Instance.GetText("잠시만 기다려주세요\n같은 아이템을 30초 내에는 구매하실수 없습니다.") );
				return;
			}
		}
		
		if( LocalizationManager.Instance.GetContry() == "ch" )
		{
			// When IsCanCashRemain is false, a new purchase goes through BillingManager; otherwise
			// the server is asked for the remaining cash on this platform.
			if(!m_shopInfo.IsCanCashRemain())
			{
				TalkingDataManager.Instance.OnChargeRequest(m_shopInfo.m_id);
				BillingManager.Instance.BuyItem(m_shopInfo.m_id, RequestDelegate);
			}
			else
			{
				ApplicationManager.Instance.m_gameNetClient.RequestCashRemain(
					new GameNetClient.RequestInfo( RequestDelegate, true, false ),
					ShopDialog.GetFlatform(), (byte)m_shopInfo.m_id);
			}
		}
		else
		{
			// m_id indexes BillingManager's five SKUs, so it must lie in the range 0 to 4.
			GoogleIAB.purchaseProduct(BillingManager.Instance.GetSkus()[m_shopInfo.m_id]);
		}
	}
	IEnumerator WaitReady()
	{
		// Being a do-while, the loop waits at least half a second even if the dialog is already
		// ready.
		do
		{
			yield return new WaitForSeconds(0.5f);
		}
		while(!ShopDialog.Instance.IsReadyBuyCash());
		BuyCash();
	}
	void Lock()
	{
		// Disabling the collider stops further clicks until UnLock.
		m_buyButton.GetComponent<BoxCollider>().enabled = false;
		PanelManager.Instance.SetLoadingPanel(true);
	}
	public void UnLock()
	{
		m_buyButton.GetComponent<BoxCollider>().enabled = true;
		PanelManager.Instance.SetLoadingPanel(false);
	}
}
