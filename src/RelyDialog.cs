/*
 * Runs the relay-run offer dialog with a friend's character. GetRelayType picks a boost, sapphire
 * or cash offer. OnEnable fills in the friend's info and calls ResetButton to show the matching OK
 * button. The item and sapphire OK buttons both use a relay boost. The cash path buys through the
 * billing manager and retries failed or pending cash checks with growing delays. Time the dialog
 * is open is added to the game's pause time.
 */
using UnityEngine;
using System.Collections;

public class RelyDialog : ButtonClickHandler
{
	public enum RelayType
	{
		NONE,
		BOOST,
		SAPPHIRE,
		CASH,
	}

	public GameObject m_relayTuto;

	Server.RelayRunInfo m_relayRunInfo;
	public MNGUISpriteAnimation m_characterAni;
	public DownloadImg m_faceSprite;
	public UILabel m_friendNameLabel;
	public UILabel m_characterNameLabel;

	RelayType m_currentType;

	public GameObject m_buttonType0;
	public GameObject m_buttonType1;
	public GameObject m_okButton_item;
	public GameObject m_okButton_sapphire;
	public GameObject m_okButton_cash;

	public GameObject m_noButton;

	/// <summary>
	/// Marks the start of the pause span being counted; it is reset whenever a span is added, so no
	/// time is counted twice.
	/// </summary>
	System.DateTime m_pauseTime;

	void Awake()
	{
		RegisterButtonClickFuntion(m_buttonType1, OnClickRemineButton);

		RegisterButtonClickFuntion(m_okButton_item, OnClickOkButtonItem);
		RegisterButtonClickFuntion(m_okButton_sapphire, OnClickOkButtonSapphire);
		RegisterButtonClickFuntion(m_okButton_cash, OnClickOkButtonCash);
		RegisterButtonClickFuntion(m_noButton, OnClickNoButton);
	}

	void OnClickOkButtonItem()
	{
		SoundManager.Instance.PlaySound("take_item_relay");

		Server.BoostData.Type relayBoostType = Server.BoostData.Type.RunningMan;
		BoostManager.Instance.UseBoost(relayBoostType);
	}

	void OnClickOkButtonSapphire()
	{
		SoundManager.Instance.PlaySound("take_item_relay");

		Server.BoostData.Type relayBoostType = Server.BoostData.Type.RunningMan;
		BoostManager.Instance.UseBoost(relayBoostType);
	}

	void OnClickOkButtonCash()
	{
		// The purchase result comes back to RequestDelegate.
		BillingManager.Instance.BuyItem(11, RequestDelegate);
	}

	IEnumerator ReRequestCash()
	{
		Debug.Log("ReRequestCash");
		// Each retry waits the next delay and then increments retryCount, so waits run 1, 4, 10,
		// 15 and 15 seconds before the cash remainder is requested again.
		yield return new WaitForSeconds(retryDelayTIme[retryCount++]);
		OnClickRemineButton();
	}

	int retryCount = 0;
	int[] retryDelayTIme = new int[]{1,4,10,15,15};

	/// <summary>
	/// Handles both purchase replies and cash-remainder replies. InvalidPurchaseInfo and NotArrived
	/// retry while retryCount is below 5, returning before CompleteRequest. After five retries, a
	/// further failure resets the buttons, clears the count and shows a popup. Any other error just
	/// resets the buttons.
	/// </summary>
	void RequestDelegate(Server.NetErrorDefine netErrorDefine)
	{
		Debug.Log(netErrorDefine as object);

		if(netErrorDefine == Server.NetErrorDefine.RES_OK)
		{
		}
		else if(netErrorDefine == Server.NetErrorDefine.InvalidPurchaseInfo)
		{
			if(retryCount < retryDelayTIme.Length)
			{
				StartCoroutine(ReRequestCash());
				return;
			}
			else
			{
				ResetButton();	
				retryCount = 0;
				PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText("응답이 느립니다.\n언제든 다시 상품을 요청할 수 있습니다."));
			}
		}
		else if(netErrorDefine == Server.NetErrorDefine.NotArrived)
		{
			if(retryCount < retryDelayTIme.Length)
			{
				StartCoroutine(ReRequestCash());
				return;
			}
			else
			{
				ResetButton();	
				retryCount = 0;
				PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText("응답이 느립니다.\n언제든 다시 상품을 요청할 수 있습니다."));
			}
		}
		else
		{
			ResetButton();
		}

		BillingManager.Instance.CompleteRequest();
	}

	void OnClickNoButton()
	{
		// Resetting m_pauseTime keeps a later OnDisable from adding this span a second time.
		GameManager.Instance.AddPauseTime(System.DateTime.Now - m_pauseTime);
		m_pauseTime = System.DateTime.Now;

		GameManager.Instance.EnterResultScene();
	}

	void OnDisable()
	{
		GameManager.Instance.AddPauseTime(System.DateTime.Now - m_pauseTime);
		m_pauseTime = System.DateTime.Now;

		m_relayTuto.SetActive(false);
	}

	void OnEnable()
	{
		m_pauseTime = System.DateTime.Now;

		m_relayRunInfo = GameManager.Instance.m_relayRunInfo;
		m_faceSprite.SetUrl(m_relayRunInfo.m_pictureURL);

		m_friendNameLabel.text = m_relayRunInfo.m_nickname;
		m_characterNameLabel.text = m_relayRunInfo.m_characterInfo.m_name;

		// The character's UI atlas is loaded from Resources under Character/UIAtlas by its type
		// name.
		PlayerCharacter character = PlayerCharacterManager.Instance.GetCharacter(m_relayRunInfo.m_characterInfo.m_characterData.m_character);
		m_characterAni.SetAnimationData(character.m_aniData, (Resources.Load(string.Format("Character/UIAtlas/{0}", character.m_characterType.ToString())) as GameObject).GetComponent<UIAtlas>());
		m_characterAni.StartAni();

		ResetButton();
	}

	void OnClickRemineButton()
	{
		byte type;
		int cash;
		
		BillingManager.Instance.GetRelayCashRemine(out type, out cash);

		ApplicationManager.Instance.m_gameNetClient.RequestCashRemain(new GameNetClient.RequestInfo(RequestDelegate, true, true), type, (byte)cash);
	}

	void ResetButton()
	{
		m_buttonType0.SetActive(false);
		m_buttonType1.SetActive(false);

		byte type;
		int cash;
		
		BillingManager.Instance.GetRelayCashRemine(out type, out cash);


		// If a cash item of this type and amount is still left, m_buttonType1 is shown instead of
		// m_buttonType0.
		if(ApplicationManager.Instance.m_gameNetClient.m_userCashRemain.GetCashRemain(type, cash) > 0)
		{
			m_buttonType1.SetActive(true);
		}
		else
		{
			m_buttonType0.SetActive(true);
		}

		m_okButton_item.SetActive(false);
		m_okButton_sapphire.SetActive(false);
		m_okButton_cash.SetActive(false);
		// NONE leaves all three OK buttons hidden.
		switch(m_currentType)
		{
		case RelayType.BOOST:
			m_okButton_item.SetActive(true);
			break;
		case RelayType.SAPPHIRE:
			m_okButton_sapphire.SetActive(true);
			break;
		case RelayType.CASH:
			m_okButton_cash.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Checks in order: the first game forces BOOST and shows the tutorial; then an owned relay
	/// boost gives BOOST; then enough cash for its coin cost gives SAPPHIRE; then a matching pay
	/// type gives CASH; otherwise NONE. Without relay info it returns NONE and leaves m_currentType
	/// unchanged. ResetButton reads the stored choice, so this must run before the dialog is
	/// enabled.
	/// </summary>
	public RelayType GetRelayType()
	{
		if(GameManager.Instance.m_relayRunInfo == null)
		{
			return RelayType.NONE;
		}

		m_currentType = RelayType.NONE;

		Server.BoostInfo relayItem = ApplicationManager.Instance.m_gameNetClient.m_boosts.GetBoostInfo((short)Server.BoostData.Type.RunningMan);

		if(GameManager.Instance.m_isFirstGame)
		{
			m_relayTuto.SetActive(true);
			m_currentType = RelayType.BOOST;
		}
		else if(relayItem.m_boostCount > 0)
		{
			m_currentType = RelayType.BOOST;
		}
		else if(GameManager.Instance.m_playerInfo.m_cash >= BoostManager.Instance.GetBoost((short)Server.BoostData.Type.RunningMan).m_boostInfo.m_boostData.m_coinCost)
		{
			m_currentType = RelayType.SAPPHIRE;
		}
		else if(MAndroidManager.Instance.m_currentPaytype == MAndroidManager.PayType.CHINAMOBILE)
		{
			m_currentType = RelayType.CASH;
		}

		return m_currentType;
	}

	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
