/*
 * Keeps one object per jewelry and splits them into slotted, owned, mixable and limited-sale lists
 * from the game client's jewelry data. It sends mix, buy, equip, slot-buy, gamble and level-up
 * requests to the server. ReloadJewelry rebuilds state in a fixed order: it creates and binds the
 * objects, partitions them, then copies the slot data. Most request methods check affordability
 * through PopupDialogManager and return without sending if that check fails. Every server callback
 * reloads all lists, and all but the level-up callback then repaint the jewelry views.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 주얼리 슬롯을 통제 한다
// 서버와 통신하여 주얼리 를 착용/획득/해제/조합 한다.
// 조합(상점) 페이지의 동작을 통제한다.
public class JewelryManager : MonoBehaviour
{
    private static JewelryManager m_instance;
    /// <summary>
    /// Holds activated jewelry whose ID is in the client's slot data; rebuilt by ReloadJewelryList.
    /// </summary>
    public List<Jewelry> m_slotJewerlyList { get; private set; }

    /// <summary>
    /// Holds activated jewelry that is not in a slot; together with m_slotJewerlyList it covers
    /// every activated jewelry exactly once.
    /// </summary>
    public List<Jewelry> m_haveList { get; private set; }

    /// <summary>
    /// Holds jewelry that is not activated, is flagged for limited sale, and has a sale end time
    /// later than the local clock at reload.
    /// </summary>
    public List<Jewelry> m_limitedSaleList { get; private set; }

    /// <summary>
    /// Holds activated jewelry at max level but below max grade; each entry is also in one of the
    /// two lists above.
    /// </summary>
    public List<Jewelry> m_canMixJewelryList { get; private set; }

    /// <summary>
    /// Holds all jewelry objects in index order 0 to 20; the index is also the key used to fetch
    /// each one's data.
    /// </summary>
    public List<Jewelry> m_JewelryList { get; private set; }

    /// <summary>
    /// Slot state taken from the game client by ReloadSlot; GetEmptySlotIndex reads it.
    /// </summary>
    public Server.JewelrySlot m_slot { get; private set; }

    /// <summary>
    /// Counts jewelry that is enabled or activated, reset and recounted by ReloadJewelryList; the
    /// public setter lets other code change it until the next reload.
    /// </summary>
    public int m_totalCount { get; set; }

    public static JewelryManager Instance
    {
        get
        {
            // Looks for an existing component first, and creates a new GameObject carrying one
            // only if none is in the scene.
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(JewelryManager)) as JewelryManager;
                if (m_instance == null)
                {
                    m_instance =
                        new GameObject("JewelryManager", typeof (JewelryManager)).GetComponent<JewelryManager>();
                }
            }
            return m_instance;
        }
    }

    private void Awake()
    {
        // All lists are built as soon as the component wakes, so the client's jewelry data has to
        // be loaded by then.
        ReloadJewelry();
    }

    private void Start()
    {
    }

    public void ReloadJewelry()
    {
        // Order matters: the list split iterates m_JewelryList, which LoadAllJewelry replaces with
        // fresh objects, so lists from before a reload keep the old objects.
        LoadAllJewelry();
        ReloadJewelryList();
        ReloadSlot();
    }

    public int GetEmptySlotIndex()
    {
        // A slot value of -1 marks an empty slot; the first such index is returned, or -1 when all
        // m_slotCount slots are filled.
        for (int i = 0; i < m_slot.m_slotCount; ++i)
            if (m_slot.m_jewelrySlot[i] == -1)
                return i;

        return -1;
    }

    public bool isSloted(short id)
    {
        foreach (Jewelry j in m_slotJewerlyList)
        {
            if (j.m_jewelryInfo.m_jewelryData.m_jewelry == id)
                return true;
        }

        return false;
    }

    public int GetHaveCount()
    {
        // This equals the number of activated jewelry, since each activated one lands in exactly
        // one of these two lists.
        return m_slotJewerlyList.Count + m_haveList.Count;
    }

    public int GetTotalCount()
    {
        return m_totalCount;
    }

    private void ReloadSlot()
    {
        m_slot = ApplicationManager.Instance.m_gameNetClient.m_jewelrys.m_jewelrySlot;
    }

    private void ReloadJewelryList()
    {
        // New lists are created, so a list obtained earlier from GetSlotList does not reflect
        // later reloads.
        m_slotJewerlyList = new List<Jewelry>();
        m_haveList = new List<Jewelry>();
        m_limitedSaleList = new List<Jewelry>();
        m_canMixJewelryList = new List<Jewelry>();
        m_totalCount = 0;

        foreach (Jewelry j in m_JewelryList)
        {
            // Jewelry is counted even when not yet owned, so enabled but locked jewelry raises
            // m_totalCount.
            if (j.m_jewelryInfo.m_jewelryData.m_enable || j.m_jewelryInfo.m_activate) // 획득가능 획득
            {
                m_totalCount++;
            }
            if (j.m_jewelryInfo.m_activate) // 획득
            {
                // A mixable entry is still added to the slotted or owned list below.
                if (j.m_jewelryInfo.IsMaxLevel() && !j.m_jewelryInfo.m_jewelryData.IsMaxGrade())
                {
                    m_canMixJewelryList.Add(j);
                }

                // Slot membership is checked against the client's slot data directly, not m_slot,
                // so it does not depend on ReloadSlot having run first.
                if (ApplicationManager.Instance.m_gameNetClient.m_jewelrys.m_jewelrySlot.IsExist(j.m_jewelryInfo.m_jewelryData.m_jewelry))
                {
                    m_slotJewerlyList.Add(j);
                }
                else
                {
                    m_haveList.Add(j); // 보유중인 주얼리
                }
            }
            else
            {
                Server.JewelryData data = j.m_jewelryInfo.m_jewelryData;
                // The end time is compared against local time; a sale whose end time has passed is
                // left out of the limited-sale list.
                if (data.m_limitedSale && data.m_limitedSaleDateTime > DateTime.Now)
                    m_limitedSaleList.Add(j); // 한정판매
            }
        }
    }

    void Update()
    {
    }

    // 모든 주얼리를 생성한다
    // 주얼리 번호 = 매직박스 번호 /
    public void LoadAllJewelry()
    {
        m_JewelryList = new List<Jewelry>();
        m_JewelryList.Add(new Jew0());
        m_JewelryList.Add(new Jew1());
        m_JewelryList.Add(new Jew2());
        m_JewelryList.Add(new Jew3());
        m_JewelryList.Add(new Jew4());
        m_JewelryList.Add(new Jew5());
        m_JewelryList.Add(new Jew6());
        m_JewelryList.Add(new Jew7());
        m_JewelryList.Add(new Jew8());
        m_JewelryList.Add(new Jew9());
        m_JewelryList.Add(new Jew10());
        m_JewelryList.Add(new Jew11());
        m_JewelryList.Add(new Jew12());
        m_JewelryList.Add(new Jew13());
        m_JewelryList.Add(new Jew14());
        m_JewelryList.Add(new Jew15());
        m_JewelryList.Add(new Jew16());
        m_JewelryList.Add(new Jew17());
        m_JewelryList.Add(new Jew18());
        m_JewelryList.Add(new Jew19());
        m_JewelryList.Add(new Jew20());

        for (int i = 0; i < m_JewelryList.Count; ++i)
        {
            // Jewelry i gets the data stored under key i, so each object's position above decides
            // which data it receives.
            m_JewelryList[i]
                .SetJewelryInfo(
                    ApplicationManager.Instance.m_gameNetClient.m_jewelrys.m_jewelryMap[(short) i]);
        }
        
    }

    // 슬롯태운 주얼리 목록을 가져온다.
    public List<Jewelry> GetSlotList()
    {
        return m_slotJewerlyList;
    }

    // ID로 주얼리 아이템 하나에 대한 포인터를 가져온다.
    public Jewelry GetJewelry(short jewerlyID)
    {
        // Returns the first match by data ID, or null when none matches.
        foreach (Jewelry j in m_JewelryList)
        {
            if (j.m_jewelryInfo.m_jewelryData.m_jewelry == jewerlyID)
                return j;
        }
        return null;
    }

    //==============================================================                              
    public byte m_lastMixType { get; set; }

    public void RequestJewelryMix(byte type, short leftID, short rightID)
    {
        // Type 0 pays in coin and type 1 in cash; any other type gets a debug message and nothing
        // is sent.
        if (type == 0)
        {
            // The cost is taken from leftID's jewelry only; rightID plays no part in the check.
            if (
                !PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.coin,
                    GetMixCost(ShopInfo.ShopType.coin, leftID)))
                return;
        }
        else if (type == 1)
        {
            if (
                !PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.cash,
                    GetMixCost(ShopInfo.ShopType.cash, leftID)))
                return;
        }
        else
        {
            ApplicationManager.Instance.ShowDebug("정의되지 않은 주얼리입니다.");
            return;
        }

        // The type is recorded before sending and is kept whatever the server answers.
        m_lastMixType = type;
        ApplicationManager.Instance.m_gameNetClient.RequestJewelryMix(
            new GameNetClient.RequestInfo(MixRequestDelegate, true, true)
            , type, leftID, rightID
            );
    }

    public void RequestJewelryBuy(short jewerlyID)
    {
        if (
            !PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.cash,
                GetBuyCost(jewerlyID)))
            return;

        // The ID is kept in a field because the confirm callback BuyJewerly takes no arguments; a
        // second call before confirming replaces it.
        m_buyJewerlyID = jewerlyID;
        PopupDialogManager.Instance.AddModalDialog(
            new ModalDialogInfo(
                LocalizationManager.Instance.GetText("정말 구매할까요?")
                , BuyJewerly
                ));
    }

    private short m_buyJewerlyID = 0;

    private void BuyJewerly()
    {
        ApplicationManager.Instance.m_gameNetClient.RequestJewelryLimitedBuy(
            new GameNetClient.RequestInfo(BuyRequestDelegate, true, true)
            , m_buyJewerlyID);
    }

    public void RequestJewelrySlotEquip(byte slotIndex, short jewerlyID)
    {
        // Equipping sends the request directly, with no cost check and no local check of the slot
        // index or ID.
        ApplicationManager.Instance.m_gameNetClient.RequestJewelrySlotEquip(
            new GameNetClient.RequestInfo(EquipRequestDelegate, true, true)
            , slotIndex
            , jewerlyID);
    }

    public void RequestJewelrySlotBuy(short jewerlyID)
    {
        // The slot price comes from the client's slot data and does not depend on jewerlyID.
        if (
            !PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.cash,
                GetSlotBuyCost()))
            return;

        ApplicationManager.Instance.m_gameNetClient.RequestJewelrySlotBuy(
            new GameNetClient.RequestInfo(SlotBuyRequestDelegate, true, true)
            , jewerlyID);
    }

    //==============================================================    
    // 가챠 가능 상태를 요청하고 결과를 받아 가챠창을 띄운다.
    public byte m_lastGambleType { get; set; }

    public void RequestJewelryGamble(byte gambleType, bool checkSkip = false, bool isRetry = false)
    {
        // Setting checkSkip bypasses both the cost check and the type check, so any gambleType
        // reaches the server.
        if (!checkSkip)
        {
            if (gambleType == 0)
            {
                // The coin cost ignores isRetry; only the cash cost takes it into account.
                if (!PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.coin,
                        GetGambleCost(ShopInfo.ShopType.coin, isRetry)))
                    return;
            }
            else if (gambleType == 1)
            {
                if (!PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.cash,
                        GetGambleCost(ShopInfo.ShopType.cash, isRetry)))
                    return;
            }
            else
            {
                ApplicationManager.Instance.ShowDebug("정의되지 버튼입니다.");
                return;
            }
        }
        // Stored for GetLastGambleType, which maps it to a result-dialog type.
        m_lastGambleType = gambleType;
        ApplicationManager.Instance.m_gameNetClient.RequestJewelryGamble(
            new GameNetClient.RequestInfo(GambleRequestDelegate, true, true), gambleType, isRetry);
    }

    public GambleResultDialog.GambleType GetLastGambleType()
    {
        switch (m_lastGambleType)
        {
            case 0:
                return GambleResultDialog.GambleType.Jewelry0;
            case 1:
                return GambleResultDialog.GambleType.Jewelry1;
        }
        // Any value other than 0 or 1 falls back to Jewelry0.
        return GambleResultDialog.GambleType.Jewelry0;
    }

    // WithJewelryDialog을 통해 레벨업 한다
    public void RequestLevelUp(short jewerlyID)
    {
        if (
            !PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.coin,
                GetLevelUpCost(jewerlyID)))
            return;

        ApplicationManager.Instance.m_gameNetClient.RequestJewelryLevelUp(
            new GameNetClient.RequestInfo(LevelUpRequestDelegate, true, true), jewerlyID);
    }

    // 딜리게이트 여기서 처리하고
    // 순차 리로드 또한 여기서 처리
    private void RequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        // The error code is not inspected: every callback reloads all lists from the client's data
        // regardless of the result.
        Instance.ReloadJewelry();
    }


    public void AllRepaint()
    {
        JewerlyDialog.Instance.Repaint();
        JewerlyShopDialog.Instance.Repaint();
        JewerlyMixDialog.Instance.Repaint();
        MainJewelryPanel.Instance.Repaint();

    }
    private void GambleRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        RequestDelegate(netErrorDefine);
        ApplicationManager.Instance.ShowDebug("GambleRequestDelegate");
        AllRepaint();
    }

    private void MixRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        RequestDelegate(netErrorDefine);
        ApplicationManager.Instance.ShowDebug("MixRequestDelegate");
        AllRepaint();
    }

        
    private void SlotBuyRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        RequestDelegate(netErrorDefine);
        ApplicationManager.Instance.ShowDebug("SlotBuyRequestDelegate");
        AllRepaint();
    }

    private void BuyRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        RequestDelegate(netErrorDefine);
        ApplicationManager.Instance.ShowDebug("BuyRequestDelegate");
        AllRepaint();
    }

    private void EquipRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        RequestDelegate(netErrorDefine);
        ApplicationManager.Instance.ShowDebug("EquipRequestDelegate");
        AllRepaint();
    }

    private void LevelUpRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        // Unlike the other callbacks, this one reloads without calling AllRepaint.
        RequestDelegate(netErrorDefine);
        ApplicationManager.Instance.ShowDebug("LevelUpRequestDelegate");
    }

    //==============================================================

    public int GetLevelUpCost(short jewelryID)
    {
        // Expects an ID that GetJewelry can find; the level-up coin price comes from that
        // jewelry's info.
        return GetJewelry(jewelryID).m_jewelryInfo.GetCoinForLevelUp();
    }

    public int GetBuyCost(short jewelryID)
    {
        return GetJewelry(jewelryID).m_jewelryInfo.m_jewelryData.m_limitedSaleCashPrice;
    }

    public int GetSlotBuyCost()
    {
        return ApplicationManager.Instance.m_gameNetClient.m_jewelrys.m_jewelrySlot.GetIncreaseSlotCost();
    }

    public int GetMixCost(ShopInfo.ShopType type, short jewelryID)
    {
        switch (type)
        {
            case ShopInfo.ShopType.cash:
                return GetJewelry(jewelryID).m_jewelryInfo.GetCashForMix();
            case ShopInfo.ShopType.coin:
                return GetJewelry(jewelryID).m_jewelryInfo.GetCoinForMix();
            default:
                return -1;
        }
    }

    public int GetGambleCost(ShopInfo.ShopType type, bool isRetry = false)
    {
        switch (type)
        {
            case ShopInfo.ShopType.cash:
                return Server.JewelrysData.GetGambleCashCost(isRetry);
            case ShopInfo.ShopType.coin:
                return Server.JewelrysData.GetGambleCoinCost();
            default:
                return -1;
        }
    }
}
