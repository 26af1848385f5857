/*
 * Reports game analytics to TalkingData through a singleton that is found or created on first use
 * and survives scene loads. Account calls build on the TDGAAccount stored by OnLogin. Charge calls
 * share one cached order ID between request and success. Most other methods pack their arguments
 * into a property dictionary under a fixed event ID. The session starts with the app and channel
 * IDs only when a non-empty channel ID is set, and ends when the object is destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class TalkingDataManager : MonoBehaviour
{
    static TalkingDataManager m_instance;

    TDGAAccount account;

    public static TalkingDataManager Instance
    {
        get
        {
            // Looks for an existing instance in the scene first, and creates a new GameObject
            // carrying this component only when none is found.
            if (m_instance == null)
            {
                m_instance = GameObject.FindObjectOfType(typeof(TalkingDataManager)) as TalkingDataManager;
                
                if (m_instance == null)
                {
                    m_instance = new GameObject("TalkingDataManager", typeof(TalkingDataManager)).GetComponent<TalkingDataManager>();
                }
            }
            
            return m_instance;
        }
    }

    void Awake() 
	{
        // Keeps the object, and so the analytics session, alive across scene loads; OnDestroy ends
        // the session.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {

    }

    void SetChannelID(string id)
    {
        channelID = id;

        // A null or empty channel ID is still stored, but the session is left unstarted.
        if (channelID != null && channelID.Length > 0)
        {
            TalkingDataGA.OnStart(appID, channelID);
        }
    }

    void OnDestroy()
    {
        TalkingDataGA.OnEnd();
    }

    void Update()
    {

    }

    /// <summary>
    /// Stores the account that OnLevelUp relies on, so OnLogin must run before any level report.
    /// The account type follows the WeiboManager login state at the moment of this call.
    /// </summary>
    public void OnLogin(string id)
    {
        account = TDGAAccount.SetAccount(id);

        if (WeiboManager.Instance.isLogin)
        {
            account.SetAccountType(AccountType.SINA_WEIBO);
        }
        else
        {
            account.SetAccountType(AccountType.ANONYMOUS);
        }
    }

    public void OnLevelUp(int level)
    {
        account.SetLevel(level);
    }

    public void OnChargeRequest(int index)
    {
        // Price and value both come from GetCash(2, index) in the shop data and are reported in
        // CNY with SMS as the payment type. The order ID created here is kept for OnChargeSuccess.
        TDGAVirtualCurrency.OnChargeRequest(getOrderID(), "cash" + index, Server.ServerData.Instance.m_shopData.GetCash(2, (byte)index).CashPrice, "CNY", Server.ServerData.Instance.m_shopData.GetCash(2, (byte)index).CashValue, "SMS");
    }

    public void OnChargeSuccess()
    {
        TDGAVirtualCurrency.OnChargeSuccess(getOrderID());
        // Clearing the cached ID makes the next charge request generate a fresh order ID.
        m_currentOrderID = string.Empty;
    }

    public void OnReward(string reason, int value)
    {
        TDGAVirtualCurrency.OnReward(value, reason);
        
    }

    public void OnEventGetCoin(string source, int number)
    {
        string eventID = "getCoin";
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("source", source);
        properties.Add("number", number);

        TalkingDataGA.OnEvent(eventID, properties);
    }

    public void OnEventGetPoint(string source, int number)
    {
        string eventID = "getPoint";
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("source", source);
        properties.Add("number", number);

        TalkingDataGA.OnEvent(eventID, properties);
    }

    public void OnEventUsePoint(int cost, string result)
    {
        string eventID = "usePoint";
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("cost", cost);
        properties.Add("result", result);

        TalkingDataGA.OnEvent(eventID, properties);
    }

    public void OnEventBuyKitty(string kitty, int kittyPrice)
    {
        string eventID = "buyKitty";
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("kitty", kitty);
        properties.Add("kittyPrice", kittyPrice);

        TalkingDataGA.OnEvent(eventID, properties);
    }

    public void OnEventGamblePet(string pet, int petPrice)
    {
        string eventID = "gamblePet";
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("pet", pet);
        properties.Add("petPrice", petPrice);

        TalkingDataGA.OnEvent(eventID, properties);
    }

    public void OnEventMixPet(string pet1, string pet2, string petResult, int mixCost)
    {
        string eventID = "mixPet";
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("pet1", pet1);
        properties.Add("pet2", pet2);
        properties.Add("petResult", petResult);
        properties.Add("mixCost", mixCost);

        TalkingDataGA.OnEvent(eventID, properties);
    }

    public void OnEventGambleJewelry(string jewelry, int jewelryPrice)
    {
        string eventID = "gambleJewelry";
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("jewelry", jewelry);
        properties.Add("jewelryPrice", jewelryPrice);

        TalkingDataGA.OnEvent(eventID, properties);
    }

    public void OnEventMixJewelry(string jewelry1, string jewelry2, string jewelryResult, int mixCost)
    {
        string eventID = "mixJewelry";
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("jewelry1", jewelry1);
        properties.Add("jewelry2", jewelry2);
        properties.Add("jewelryResult", jewelryResult);
        properties.Add("mixCost", mixCost);

        TalkingDataGA.OnEvent(eventID, properties);
    }

    public void OnUse(int value)// 消耗
    {
        TDGAItem.OnUse("Cash", value);
    }

    public void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)// 购买
    {
        TDGAItem.OnPurchase(item, itemNumber, priceInVirtualCurrency);
    }

    public void OnEventCashShop()
    {
        // GetInt returns 0 for a missing key, so the first visit is reported with count 1. The
        // count persists across runs.
        int count = PlayerPrefs.GetInt("INTO_SHOP");
        count++;
        PlayerPrefs.SetInt("INTO_SHOP", count);

        string eventID = "intoShop";
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("count", count);

        TalkingDataGA.OnEvent(eventID, properties);
    }

    

    private string appID = "YOUR_TALKINGDATA_APP_ID";
    private string channelID = string.Empty;

    /// <summary>
    /// Reads the player ID from the network client; getOrderID uses it as the prefix of each order
    /// ID.
    /// </summary>
    private string getUserID()
    {
        return ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_id;
    }

    string m_currentOrderID = string.Empty;
    
    private string getOrderID()
    {
        if (m_currentOrderID == null || m_currentOrderID == string.Empty)
        {
            // Built from the player ID, the current time string and a random digit from 0 to 9,
            // because the int overload of Random.Range excludes its upper bound. It stays cached
            // until OnChargeSuccess clears it.
            m_currentOrderID = getUserID() + System.DateTime.Now.ToString() + UnityEngine.Random.Range(0, 10).ToString();
        }
        return m_currentOrderID;
    }
}
