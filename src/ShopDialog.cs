/*
 * Runs the shop screen: SetType picks the cash, coin or heart list, passes it to ShopPanel and,
 * for the cash list, starts a half-second loop that refreshes the event tag. A purchase starts
 * when a ShopBox registers itself through SetClickShopBox. Store callbacks for Google billing,
 * YOUMI and CHINAMOBILE then pass the order data to that box's RequestBuy, or report failure
 * through its RequestDelegate, and clear the stored box. When Google reports the item as already
 * owned, the dialog consumes it and buys again once the consume callbacks set the shared
 * m_isFinishConsume flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Server;
using Server;

public class ShopDialog : ButtonClickHandler
{
    public GameObject m_closeButton;

    // Shop Panel
    public ShopInfo.ShopType m_type { get; private set; }
    public ShopPanel m_shopPanel;


    public GameObject m_backDark;
    // EventTag
    public ShopEventTag m_eventTag;
    /// <summary>
    /// Each construction overwrites the static m_instance, so Instance returns the last dialog
    /// created.
    /// </summary>
    public ShopDialog()
    {
        m_instance = this;
    }

    /// <summary>
    /// The box whose purchase is in progress; callbacks use it and then set it to null, so a later
    /// callback that finds it null does nothing (UmiPurchaseSuccess instead looks the box up by
    /// tag).
    /// </summary>
    private ShopBox m_clickedCashShopBox;
    /// <summary>
    /// ConsumeAndPurchase resets this to 0 and polls it; the two consume callbacks set it to 1 or
    /// -1.
    /// </summary>
    private int m_isFinishConsume = 0; // 0 : 기본, 1 : 성공, -1 실패

    private static ShopDialog m_instance;
    public static ShopDialog Instance
    {
        get
        {
            return m_instance;
        }
    }

    // Use this for initialization
    void Awake()
    {
        m_type = ShopInfo.ShopType.NONE;
        RegisterButtonClickFuntion(m_closeButton, OnClickCloseButton);
        RegisterButtonClickFuntion(m_eventTag.gameObject, OnClickEventButton);
    }

    /// <summary>
    /// Maps the current pay type to the platform byte that the shop tables take as their first key:
    /// CHINAMOBILE gives 2, YOUMI gives 3, any other type gives 100.
    /// </summary>
    public static byte GetFlatform()
    {
        switch (MAndroidManager.Instance.m_currentPaytype)
        {
            case MAndroidManager.PayType.CHINAMOBILE: return 2;
            case MAndroidManager.PayType.YOUMI: return 3;
            default: return 100;
        }
    }

    /// <summary>
    /// Same mapping for an explicit pay type, so callbacks can name their channel whatever the
    /// current one is.
    /// </summary>
    public static byte GetFlatform(MAndroidManager.PayType type)
    {
        switch (type)
        {
            case MAndroidManager.PayType.CHINAMOBILE: return 2;
            case MAndroidManager.PayType.YOUMI: return 3;
            default: return 100;
        }
    }

    void OnClickEventButton()
    {
        if (m_type != ShopInfo.ShopType.cash)
        {
            SetType(ShopInfo.ShopType.cash);
        }
    }

    void OnClickCloseButton()
    {
        PanelManager.Instance.backPanel();
    }

    void OnEnable()
    {
        TalkingDataManager.Instance.OnEventCashShop();
        if (MAndroidManager.Instance.m_currentPaytype == MAndroidManager.PayType.YOUMI)
        {
            MAndroidManager.Instance.CallStatic("YoumiCheckItem", string.Empty, string.Empty, string.Empty);
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Started by name from SetType. It hides the tag for non-cash lists; for cash it refreshes the
    /// tag every 0.5 s until it is stopped.
    /// </summary>
    IEnumerator CheckEventTag()
    {
        if (m_type != ShopInfo.ShopType.cash)
        {
            m_eventTag.gameObject.SetActive(false);
            yield break;
        }

        m_eventTag.gameObject.SetActive(true);

        while (true)
        {
            m_eventTag.CheckShopEventTag();
            yield return new WaitForSeconds(0.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// SetType stops any earlier CheckEventTag coroutine and starts a new one on every call.
    /// </summary>
    public void SetType(ShopInfo.ShopType type)
    {
        m_type = type;
        // The string overload is needed on both calls, because StopCoroutine(string) stops only
        // coroutines started by name; this keeps a single loop running.
        StopCoroutine("CheckEventTag");
        StartCoroutine("CheckEventTag");

        if (m_type == ShopInfo.ShopType.cash)
        {
            // An UNKNOW pay type darkens the cash list; with any other pay type the cash branch
            // leaves m_backDark as it was.
            if (MAndroidManager.Instance.m_currentPaytype == MAndroidManager.PayType.UNKNOW)
            {
                m_backDark.SetActive(true);
            }
        }
        else
        {
            m_backDark.SetActive(false);
        }

        m_shopPanel.SetType(m_type);
    }

    public void purchaseSuccessful(GooglePurchase purchase)
    {
        // Passes the product, order, token, signature and raw JSON to the box with platform byte
        // 0, then drops the box.
        if (m_clickedCashShopBox != null)
        {
            m_clickedCashShopBox.RequestBuy(purchase.productId,
                purchase.orderId,
                purchase.purchaseToken,
                purchase.signature,
                purchase.originalJson,
                0);
            m_clickedCashShopBox = null;
        }
    }
    public void purchaseFailedEvent(string error)
    {
        if (m_clickedCashShopBox != null)
        {
            // An error text containing Owned starts consume-then-buy; the box stays stored because
            // ConsumeAndPurchase reads it.
            if (error.Contains("Owned"))
            {
                StartCoroutine(ConsumeAndPurchase());
                return;
            }

            // On any other error the SKU for this item id is consumed, Unknown is reported to the
            // box and the box is cleared.
            GoogleIAB.consumeProduct(BillingManager.Instance.GetSkus()[m_clickedCashShopBox.m_shopInfo.m_id]);
            m_clickedCashShopBox.RequestDelegate(NetErrorDefine.Unknown);
            m_clickedCashShopBox = null;
        }
    }




    /// <summary>
    /// Consumes the item, then polls every 0.5 s while the flag stays 0. On 1 it buys again; on -1
    /// it unlocks the box and shows a retry dialog.
    /// </summary>
    IEnumerator ConsumeAndPurchase()
    {
        m_isFinishConsume = 0;
        GoogleIAB.consumeProduct(BillingManager.Instance.GetSkus()[m_clickedCashShopBox.m_shopInfo.m_id]);

        while (m_isFinishConsume == 0)
        {
            yield return new WaitForSeconds(0.5f);
        }

        if (m_isFinishConsume == 1)
        {
            Debug.Log("재 구매요청");
            GoogleIAB.purchaseProduct(BillingManager.Instance.GetSkus()[m_clickedCashShopBox.m_shopInfo.m_id]);
        }
        else if (m_isFinishConsume == -1)
        {
            m_clickedCashShopBox.UnLock();
            PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("잠시 후 다시 시도하세요"), ModalDialogInfo.ButtonType.OK_ONLY));
        }
    }

    public void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("소비성공");
        m_isFinishConsume = 1;
    }

    public bool IsReadyBuyCash()
    {
        return true;
    }

    public void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("소비실패");
        m_isFinishConsume = -1;
    }

    /// <summary>
    /// A YOUMI result arrives as tag:standard. Anything that does not split into exactly two parts
    /// is logged and drops the stored box; the standard part is used as both order id and token.
    /// </summary>
    public void UmiPurchaseSuccess(string order)
    {
        string[] split = order.Split(':');

        if (split.Length != 2)
        {
            Debug.Log("UmiPurchaseSuccess Error : " + order);
            m_clickedCashShopBox = null;
            return;
        }

        string tag = split[0];
        string standard = split[1];
        if (m_clickedCashShopBox != null)
        {
            Debug.Log("UmiPurchaseSuccess standard: " + standard);
            m_clickedCashShopBox.RequestBuy(string.Empty, standard, standard, string.Empty, string.Empty, ShopDialog.GetFlatform(MAndroidManager.PayType.YOUMI));
            m_clickedCashShopBox = null;
        }
        else
        {
            Debug.Log("UmiPurchaseSuccess retry : " + standard);
            // With no stored box, the tag is parsed as a shop id to find the list item to buy
            // through.
            GetItem(int.Parse(tag)).RequestBuy(string.Empty, standard, standard, string.Empty, string.Empty, ShopDialog.GetFlatform(MAndroidManager.PayType.YOUMI));
        }


    }

    /// <summary>
    /// The paycode becomes the product id, and the trade id serves as both order id and token.
    /// </summary>
    public void ChinaMobilePurchaseSuccess(string paycode, string tradeID)
    {
        if (m_clickedCashShopBox != null)
        {
            m_clickedCashShopBox.RequestBuy(paycode, tradeID, tradeID, string.Empty, string.Empty, ShopDialog.GetFlatform(MAndroidManager.PayType.CHINAMOBILE));
            m_clickedCashShopBox = null;
        }
    }

    public void PurchaseFalse(string data)
    {
        if (m_clickedCashShopBox != null)
        {
            m_clickedCashShopBox.RequestDelegate(NetErrorDefine.Unknown);
            m_clickedCashShopBox = null;
        }
    }

    public void SetClickShopBox(ShopBox shopBox)
    {
        m_clickedCashShopBox = shopBox;
    }

    public void ResetUI(int index)
    {
        RepaintItem(index);
    }

    /// <summary>
    /// Refreshes the box with this shop id and returns quietly if no box in the current list has
    /// it.
    /// </summary>
    public void RepaintItem(int index)
    {
        ShopBox shopBox = GetItem(index);
        if (shopBox == null)
        {
            return;
        }

        shopBox.SetShopInfo();
    }

    /// <summary>
    /// Scans the panel's current list items in order and returns the first box whose shop id
    /// matches, or null.
    /// </summary>
    public ShopBox GetItem(int id)
    {
        foreach (UIListItem item in m_shopPanel.DragPanel.List)
        {
            ShopBox shopBox = item.Target.GetComponent<ShopBox>();
            if (shopBox.m_shopInfo.m_id == id)
            {
                return shopBox;
            }
        }

        return null;
    }

    /// <summary>
    /// Clicks buy on every box whose float cost equals price exactly, so two items with the same
    /// price would both fire.
    /// </summary>
    public void BuyCashItem(int price)
    {
        foreach (UIListItem item in m_shopPanel.DragPanel.List)
        {
            ShopBox shopBox = item.Target.GetComponent<ShopBox>();
            if (shopBox.m_shopInfo.m_cost == price)
            {
                shopBox.OnClickBuyButton();
            }
        }
    }
}
