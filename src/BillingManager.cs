/*
 * Starts Google Play billing, queries its inventory once, and passes other cash purchases to a
 * native plugin through MAndroidManager. BuyItem stores the caller's delegate in
 * m_onRequestDelegate. The plugin later answers with a string to ChinaMobileBillingFinish or
 * UmiBillingFinish, which either forward a RequestBuyCash to the server with that same delegate or
 * report NetErrorDefine.Unknown. Only one purchase is pending at a time: BuyItem refuses while the
 * delegate is set, and CompleteRequest clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BillingManager : MonoBehaviour
{
	/// <summary>
	/// ShopBox uses a shop entry's m_id as the index into this array, so m_id 0 to 4 map to these
	/// five entries in order.
	/// </summary>
	string[] skus = { "kitty_payment_10", "kitty_payment_55", "kitty_payment_120" ,"kitty_payment_360", "kitty_payment_675"  };
	static BillingManager m_instance;
	public static BillingManager Instance
	{
		get
		{
			// Reuses a BillingManager already in the scene if there is one; otherwise it creates a
			// new GameObject that carries one.
			if ( m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(BillingManager)) as BillingManager;
				if ( m_instance == null)
				{
					m_instance = new GameObject("BillingManager", typeof(BillingManager)).GetComponent<BillingManager>();
				}
			}
			return m_instance;
		}
	}
	public List<GooglePurchase> m_purchases
	{
		get;
		set;
	}
	bool m_isSendQueryInventory = false;

	void Awake() 
	{
	}

	void Start() 
	{
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		// Request setup of the billing
		GoogleIAB.init( publicKey );	
	}
	public string[] GetSkus()
	{
		return skus;
	}
	void Update() 
	{
		// The flag makes the query run once instead of on every frame while m_purchases is still
		// null.
		if( m_purchases == null && GoogleIAB.areSubscriptionsSupported() && !m_isSendQueryInventory )
		{
			m_isSendQueryInventory = true;
			GoogleIAB.queryInventory( skus );
		}
	}

	/// <summary>
	/// Both sentinel strings, and any reply that does not split into exactly two parts on ':', fail
	/// the pending request with Unknown. For example "A1:9001" gives cashCode "A1" and orderID
	/// "9001". The order ID is sent as both order and token, with platform byte 2.
	/// </summary>
	public void ChinaMobileBillingFinish(string data)
	{
		// cashCode:orderID
		if(data == "ORDER_OK_TIMEOUT")
		{
			if( m_onRequestDelegate != null )
				m_onRequestDelegate(Server.NetErrorDefine.Unknown);
			return;
		}
		if(data == "DEFAULT")
		{
			if( m_onRequestDelegate != null )
				m_onRequestDelegate(Server.NetErrorDefine.Unknown);
			return;
		}
		string[] array = data.Split(':');
		if( array.Length != 2 )
		{
			if( m_onRequestDelegate != null )
				m_onRequestDelegate(Server.NetErrorDefine.Unknown);
			return;
		}
		string cashCode = array[0];
		string orderID  = array[1];
		// Only the entries under key 2 are searched; if no CashCode matches, the method returns
		// without calling the delegate.
		List<Server.Cash> cashList = Server.ServerData.Instance.m_shopData.m_cash[2];
		foreach(Server.Cash cash in cashList)
		{
			if(cash.CashCode == cashCode)
			{
				ApplicationManager.Instance.m_gameNetClient.RequestBuyCash(
					new GameNetClient.RequestInfo( m_onRequestDelegate, true, true ),
					cash.CashType, System.Guid.Empty, cashCode, orderID, orderID, string.Empty, string.Empty, 2);
				return;
			}
		}
	}

	/// <summary>
	/// After a FALSE reply, waits five seconds and then re-enters with CANCEL, which fails the
	/// pending request.
	/// </summary>
	IEnumerator WaitUmiOrder()
	{
		yield return new WaitForSeconds(5);
		UmiBillingFinish("CANCEL");
	}

	public void UmiBillingFinish(string Datas)
	{
		if(Datas == "FALSE")
		{
            StartCoroutine(WaitUmiOrder());
		}
		else if(Datas == "CANCEL")
		{
			if( m_onRequestDelegate != null )
				m_onRequestDelegate(Server.NetErrorDefine.Unknown);

		}
		else
		{
			// cashCode:orderID
			string[] array = Datas.Split(':');
			if( array.Length != 2 )
			{
				if( m_onRequestDelegate != null )
					m_onRequestDelegate(Server.NetErrorDefine.Unknown);
				return;
			}
			string product_id     = array[0];
			string transaction_id = array[1];
			
			// product_id is parsed and narrowed to a byte, so "3:abc" sends cash type 3 and
			// transaction "abc" on platform 3; a non-numeric ID throws FormatException.
			ApplicationManager.Instance.m_gameNetClient.RequestBuyCash(
				new GameNetClient.RequestInfo( m_onRequestDelegate, true, true ),
				(byte)int.Parse(product_id), System.Guid.Empty, string.Empty, transaction_id, transaction_id, string.Empty, string.Empty, 3);
		
		}
	}

	public GameNetClient.RequestDelegate m_onRequestDelegate
	{
		get;
		set;
	}
	public void CompleteRequest()
	{
		m_onRequestDelegate = null;
	}

	public void BuyItem( int cashType, GameNetClient.RequestDelegate onRequestDelegate )
	{
		bool IsProhibited = false;
		if( MAndroidManager.Instance.m_currentPaytype == MAndroidManager.PayType.CHINAMOBILE )
		{
			// Under CHINAMOBILE, cash types 6, 7, 9, 10 and 12 are blocked, and under YOUMI every
			// type is blocked, unless the Umi cash platform is switched on.
			if(cashType == 6 || cashType == 7 || cashType == 9 || cashType == 10 || cashType == 12)
			{
				IsProhibited = true;
			}
		}
		else if( MAndroidManager.Instance.m_currentPaytype == MAndroidManager.PayType.YOUMI )
		{
			IsProhibited = true;
		}
		if(IsProhibited)
		{
			if(!Server.ServerData.Instance.m_shopData.GetCashPlatform(Server.CashPlatform.Platform.Umi).CashOn)
			{
				PopupDialogManager.Instance.Add("目前不支持在您的机器上支付，请联系000-00000000 (客服电话)");
				onRequestDelegate(Server.NetErrorDefine.Unknown);
				return;
			}
		}
		if( m_onRequestDelegate != null )
		{
			Debug.Log("m_onRequestDelegate != null Wait plz");
			return;
		}
		m_onRequestDelegate = onRequestDelegate;
		MAndroidManager.Instance.CallStatic("BuyItem",
			string.Empty+cashType, string.Empty, string.Empty);

	}
	public void GetCashRemine(short characterID, out byte flatform, out int cashType)
	{
		flatform = 0;
		cashType = 0;

		// Any character ID other than 6, 9, 11 or 12 leaves both outputs at 0.
		switch( characterID )
		{
		case 6:
			cashType = 8;
			flatform = ShopDialog.GetFlatform();
			break;
		case 9:
			cashType = 9;
			flatform = ShopDialog.GetFlatform(MAndroidManager.PayType.YOUMI);
			break;
		case 11:
			cashType = 10;
			flatform = ShopDialog.GetFlatform(MAndroidManager.PayType.YOUMI);
			break;
		case 12:
			cashType = 12;
			flatform = ShopDialog.GetFlatform(MAndroidManager.PayType.YOUMI);
			break;
		default:
			break;
		}
	}

	public void GetRelayCashRemine(out byte flatform, out int cashType)
	{
		flatform = ShopDialog.GetFlatform(MAndroidManager.PayType.CHINAMOBILE);
		cashType = 11;
		
	}

	public bool IsRemineCharacter( short characterID )
	{
		byte flatform;
		int  cashType;
		GetCashRemine(characterID, out flatform, out cashType);
		if( 0 < ApplicationManager.Instance.m_gameNetClient.m_userCashRemain.GetCashRemain( flatform, cashType ) )
		{
			return true;
		}
		return false;
	}
}
