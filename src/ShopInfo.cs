/*
 * Describes one shop slot. The type-and-index constructor resolves the item id from a display
 * index, then reads price, amount, display style and pay type for that id from ServerData's shop
 * data. Cash lookups pass ShopDialog.GetFlatform, so they follow the current pay channel; coin and
 * heart lookups use only the id. Other members decide whether the first cash item can be bought
 * under YOUMI or CHINAMOBILE, and write price, amount and bonus values into a shop box's widgets.
 * SetCost overwrites m_itemCount from the shop table.
 */
using UnityEngine;
using Server;

public class ShopInfo
{
    public enum ShopType
    {
        NONE,
        cash,
        coin,
        heart,
        POINT
    }

    public delegate void OnClickFunction();

    public ShopType m_type { get; set; }
    public int m_index { get; set; }
    public int m_id { get; set; }
    public float m_cost { get; set; }
    public long m_itemCount { get; set; }
    public Server.Display.DisplayType m_displayType { get; set; }

    public Server.Cash.PayType m_paytype;

    internal OnClickFunction m_clickFunction;

    /// <summary>
    /// Leaves every field at its default (type NONE, id 0); ShopPanel fills its list with these as
    /// count-only placeholders.
    /// </summary>
    public ShopInfo()
    {
    }

    /// <summary>
    /// Order matters: GetID must set m_id first, because GetCost, GetItemCount, GetDisPlay and
    /// GetPayType all look up by m_id.
    /// </summary>
    public ShopInfo(ShopType type, int index)
    {
        m_type = type;
        m_index = index;
        m_id = GetID(index);
        m_cost = GetCost();
        m_itemCount = GetItemCount();
        m_displayType = GetDisPlay();
        m_paytype = GetPayType();
    }

    /// <summary>
    /// Cash rows are looked up by platform and id, coin and heart rows by id alone, and any other
    /// type returns None. Ids are cast to byte, so only 0 to 255 map directly.
    /// </summary>
    public Server.Display.DisplayType GetDisPlay()
    {
        switch (m_type)
        {
            case ShopType.cash:
                return ServerData.Instance.m_shopData.GetCash(ShopDialog.GetFlatform(), (byte)m_id).GetDisplayType();
            case ShopType.coin:
                return ServerData.Instance.m_shopData.GetCoin((byte)m_id).GetDisplayType();
            case ShopType.heart:
                return ServerData.Instance.m_shopData.GetHeart((byte)m_id).GetDisplayType();
            default:
                return Server.Display.DisplayType.None;
        }
    }

    /// <summary>
    /// Only cash rows carry their own pay type; every other type reports Normal.
    /// </summary>
    public Server.Cash.PayType GetPayType()
    {
        switch (m_type)
        {
            case ShopType.cash:
                return ServerData.Instance.m_shopData.GetCash(ShopDialog.GetFlatform(), (byte)m_id).CashPayType;
            case ShopType.coin:
                return Server.Cash.PayType.Normal;
            case ShopType.heart:
                return Server.Cash.PayType.Normal;
            default:
                return Server.Cash.PayType.Normal;
        }
    }

    /// <summary>
    /// For cash the id comes from the platform's display table at that position; for coin and heart
    /// it is the row's type field. Any other type gives -1.
    /// </summary>
    public int GetID(int index)
    {
        switch (m_type)
        {
            case ShopType.cash:
                return ServerData.Instance.m_shopData.GetCashDisplay(ShopDialog.GetFlatform(), (byte)index).CashType;
            case ShopType.coin:
                return ServerData.Instance.m_shopData.GetCoin((byte)index).CoinType;
            case ShopType.heart:
                return ServerData.Instance.m_shopData.GetHeart((byte)index).HeartType;
            default:
                return -1;
        }
    }

    /// <summary>
    /// The cash price is cast to float; types other than cash, coin and heart cost 0.
    /// </summary>
    public float GetCost()
    {
        switch (m_type)
        {
            case ShopType.cash:
                return (float)ServerData.Instance.m_shopData.GetCash(ShopDialog.GetFlatform(), (byte)m_id).CashPrice;
            case ShopType.coin:
                return ServerData.Instance.m_shopData.GetCoin((byte)m_id).CoinPrice;
            case ShopType.heart:
                return ServerData.Instance.m_shopData.GetHeart((byte)m_id).HeartPrice;
            default:
                return 0;
        }
    }

    public long GetItemCount()
    {
        switch (m_type)
        {
            case ShopType.cash:
                return ServerData.Instance.m_shopData.GetCash(ShopDialog.GetFlatform(), (byte)m_id).CashValue;
            case ShopType.coin:
                return ServerData.Instance.m_shopData.GetCoin((byte)m_id).CoinValue;
            case ShopType.heart:
                return ServerData.Instance.m_shopData.GetHeart((byte)m_id).HeartValue;
            default:
                return 0;
        }
    }

    public void OnClick()
    {
        if (m_clickFunction != null)
        {
            m_clickFunction();
        }
    }

    /// <summary>
    /// Only the cash item with id 0 can be refused. YOUMI always refuses it; CHINAMOBILE refuses it
    /// when the cash table disables it or the player has already bought once. Every other case
    /// returns true.
    /// </summary>
    public bool IsCanBuyItem()
    {
        // 유미 또는 차이나모바일의 첫번째 아이템인가?
        if (m_type == ShopType.cash &&
            m_id == 0)
        {
            switch (MAndroidManager.Instance.m_currentPaytype)
            {
                case MAndroidManager.PayType.YOUMI:
                    // 첫아이템= X
                    return false;

                case MAndroidManager.PayType.CHINAMOBILE:
                    if (ServerData.Instance.m_shopData.GetCash(ShopDialog.GetFlatform(), 0).CashEnable == false ||
                         ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_cashBuyOnce == true)
                    {
                        // 차이나모바일 첫번째 아이템 구매완료 유저 또는 CashTable에 차단되어있는 상태
                        return false;
                    }
                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// True only for CHINAMOBILE, cash id 0 and a player who has bought once, which is one of the
    /// cases IsCanBuyItem refuses.
    /// </summary>
    public bool IsAlreadyBuyItem()
    {
        // 구매완료 유저인가?
        if (MAndroidManager.Instance.m_currentPaytype == MAndroidManager.PayType.CHINAMOBILE &&
            m_type == ShopInfo.ShopType.cash &&
            m_id == 0 &&
            ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_cashBuyOnce == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for id 0 when GetFlatform gives 2, which is CHINAMOBILE. Type is not checked, so coin
    /// or heart id 0 also count.
    /// </summary>
    public bool isEventItem()
    {
        if (m_id != 0)
        {
            return false;
        }

        if (ShopDialog.GetFlatform() != 2)
        {
            return false;
        }

        return true;
    }

    public void SetBackground(UISprite sprite)
    {
        if (m_type == ShopType.cash)
        {
            // Cash cells are 161 wide against 151 for the others, matching ShopPanel's wider cash
            // grid.
            sprite.transform.localScale = new Vector3(161, 307, 1);
        }
        else
        {
            sprite.transform.localScale = new Vector3(151, 307, 1);
        }
    }

    /// <summary>
    /// Both widgets are hidden first so only one ends up showing. Cash id 0 shows the event object
    /// with its amount plus bonus coin and present points; every other item shows the plain amount.
    /// </summary>
    public void SetGetCount(PointLabel takeLabel, EventObject eventObject)
    {
        takeLabel.gameObject.SetActive(false);
        eventObject.gameObject.SetActive(false);

        if (m_type == ShopType.cash &&
            m_id == 0)
        {
            eventObject.gameObject.SetActive(true);
            PresentInfo[] presentInfo = ServerData.Instance.m_shopData.GetCash(ShopDialog.GetFlatform(), 0).CashPresent;

            int eventCoin = 0;
            int eventePresentPoint = 0;

            // If several entries share a type, the last one wins; a type that never appears stays
            // 0.
            foreach (PresentInfo info in presentInfo)
            {
                if (info.m_type == PresentInfo.Type.Coin)
                {
                    eventCoin = info.GetCoin();
                }

                if (info.m_type == PresentInfo.Type.PresentPoint)
                {
                    eventePresentPoint = info.GetPresentPoint();
                }
            }

            eventObject.SetEventObject((int)m_itemCount, eventCoin, eventePresentPoint);
        }
        else
        {
            takeLabel.gameObject.SetActive(true);
            takeLabel.OnForceValue(m_itemCount);
        }
    }

    /// <summary>
    /// True when the server reports a positive remaining count for this cash item on the current
    /// platform.
    /// </summary>
    public bool IsCanCashRemain()
    {
        return ApplicationManager.Instance.m_gameNetClient.m_userCashRemain.GetCashRemain(ShopDialog.GetFlatform(), m_id) > 0;
    }
    /// <summary>
    /// Also refreshes m_itemCount from the shop table. Cash hides the icon and shows either the
    /// remaining-item text or the price. Coin and heart move the label to x 20 and show a gem icon
    /// anchored LEFT at distance -24. NONE and POINT change nothing.
    /// </summary>
    public void SetCost(UILabel label, UISprite icon)
    {
        switch (m_type)
        {
            case ShopType.cash:
                m_itemCount = ServerData.Instance.m_shopData.GetCash(ShopDialog.GetFlatform(), (byte)m_id).CashValue;
                if (ApplicationManager.Instance.m_gameNetClient.m_userCashRemain.GetCashRemain(ShopDialog.GetFlatform(), m_id) > 0)
                {
                    icon.gameObject.SetActive(false);
                    label.text = LocalizationManager.Instance.GetText("상품 받기");
                    label.transform.localPosition = new Vector3(0, -4, -1);
                }
                else
                {
                    icon.gameObject.SetActive(false);
                    // The price is concatenated as it is, so a price of 6 shows as ¥ 6.
                    label.text = "¥ " + ServerData.Instance.m_shopData.GetCash(ShopDialog.GetFlatform(), (byte)m_id).CashPrice;
                    label.transform.localPosition = new Vector3(0, -4, -1);
                }
                break;
            case ShopType.coin:
                int coinPrice;
                long coinValue;
                ServerData.Instance.m_shopData.GetCoinShop((byte)m_id, out coinPrice, out coinValue);
                m_itemCount = coinValue;
                label.text = string.Format("{0}", coinPrice);
                label.transform.localPosition = new Vector3(20, -4, -1);
                icon.gameObject.SetActive(true);
                icon.GetComponent<RelativePositionTarget>().SetPosition(RelativePositionTarget.Position.LEFT);
                icon.GetComponent<RelativePositionTarget>().SetDistance(-24);
                icon.spriteName = string.Format("shop_button_gem");
                icon.MakePixelPerfect();
                break;
            case ShopType.heart:
                int heartPrice;
                int heartValue;
                ServerData.Instance.m_shopData.GetHeartShop((byte)m_id, out heartPrice, out heartValue);
                m_itemCount = heartValue;
                label.text = string.Format("{0}", heartPrice);
                label.transform.localPosition = new Vector3(20, -4, -1);
                icon.gameObject.SetActive(true);
                icon.GetComponent<RelativePositionTarget>().SetPosition(RelativePositionTarget.Position.LEFT);
                icon.GetComponent<RelativePositionTarget>().SetDistance(-24);
                icon.spriteName = string.Format("shop_button_gem");
                icon.MakePixelPerfect();
                break;
        }
    }
}
