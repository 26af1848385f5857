/*
 * A popup offering a character trial: step 0 starts a free event game with that character, and
 * step 1 sells it for the cash item that BillingManager links to it. Button group 0 (yes/no) or
 * button group 1 (remaining-cash request) shows depending on whether the server reports remaining
 * cash for that item. Purchase and remaining-cash replies go to RequestDelegate. It closes the
 * popup on success; for InvalidPurchaseInfo or NotArrived it requests again after 1, 4, 10, 15 and
 * 15 seconds before giving up.
 */
using UnityEngine;
using System.Collections;

public class TestGameDialog : ButtonClickHandler
{
    public GameObject m_buttonType0;
    public GameObject m_buttonType1;
    public GameObject m_yesButton;
    public GameObject m_noButton;
    public TestCharacterItem m_characterItem;
    public UILabel m_textLabel;
    public GameObject m_tag;
    public LocalizingImageSprite m_saleIamge;

    /// <summary>
    /// Set by SetTestCharacter. Every request and ResetButton reads these, so that method must run
    /// first.
    /// </summary>
    byte m_flatform;
    Server.Cash m_cash;

    int m_step;

    short m_charcterID;
    
    private static TestGameDialog m_instance;
    public static TestGameDialog Instance
    {
        get
        {
            return m_instance;
        }
    }

    private int retryCount = 0;
    /// <summary>
    /// Seconds to wait before each re-request. retryCount indexes this array and grows by one per
    /// retry, allowing at most five.
    /// </summary>
    private int[] retryDelayTIme = new int[] { 1, 4, 10, 15, 15 };

    public TestGameDialog()
    {
        m_instance = this;
    }
    
    // Use this for initialization
    void Awake()
    {
        RegisterButtonClickFuntion(m_yesButton, OnYesButtonClick);
        RegisterButtonClickFuntion(m_noButton, OnNoButtonClick);
        RegisterButtonClickFuntion(m_buttonType1, OnCashRemainButtonClick);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetTestCharacter(short Id, int step)
    {
        m_charcterID = Id;
        m_characterItem.SetCharacter(m_charcterID);

        int cashType = 0;
        // BillingManager supplies the platform and cash type tied to this character id.
        BillingManager.Instance.GetCashRemine(Id, out m_flatform, out cashType);

        m_cash = Server.ServerData.Instance.m_shopData.GetCash(m_flatform, (byte)cashType);

        m_tag.gameObject.SetActive(false);

        m_step = step;

        if (m_step == 0)
        {
            m_textLabel.text = LocalizationManager.Instance.GetText("무료 체험하기!\n신나게 달려보실까요?\n(코인 및 점수는 계산되지 않습니다)");
        }
        else if (m_step == 1)
        {
            // The sale image name is built from the discount, so character 6 gives sale40_ and
            // every other id gives sale20_.
            m_saleIamge.ChangeSpriteName(string.Format("sale{0}_", getDiscount(m_charcterID)));
            m_tag.gameObject.SetActive(true);
            m_textLabel.text = string.Format(LocalizationManager.Instance.GetText("와우! {0}元으로 구매 가능합니다."), m_cash.CashPrice);
        }

        ResetButton();
    }

    /// <summary>
    /// Character 6 gets 40; every other id, listed or not, gets 20.
    /// </summary>
    private int getDiscount(short characterID)
    {
        switch (characterID)
        {
            case 6:
                return 40;
            case 9:
                return 20;
            case 10:
                return 20;
            case 11:
                return 20;
            case 12:
                return 20;
            default:
                return 20;
        }
    }

    void OnCashRemainButtonClick()
    {
        ApplicationManager.Instance.m_gameNetClient.RequestCashRemain(
            new GameNetClient.RequestInfo(RequestDelegate, true, false), m_flatform, m_cash.CashType);
    }

    /// <summary>
    /// Expects tag:standard with exactly two parts; only the standard part is sent, as both order
    /// id and token.
    /// </summary>
    public void UmiPurchaseSuccess(string order)
    {
        string[] split = order.Split(':');

        if (split.Length != 2)
        {
            Debug.Log("UmiPurchaseSuccess Error : " + order);
            return;
        }

        string tag = split[0];
        string standard = split[1];
        RequestBuy(string.Empty, standard, standard, string.Empty, string.Empty, ShopDialog.GetFlatform(MAndroidManager.PayType.YOUMI));
    }
    /// <summary>
    /// Step 0 starts the free game. Step 1 logs a charge request and starts billing with
    /// RequestDelegate as the reply.
    /// </summary>
    void OnYesButtonClick()
    {
        if (m_step == 0)
        {
            StartEventGame();
        }
        else if (m_step == 1)
        {
            TalkingDataManager.Instance.OnChargeRequest(m_cash.CashType);
            BillingManager.Instance.BuyItem(m_cash.CashType, RequestDelegate);
        }
    }

    void OnNoButtonClick()
    {
        GetComponent<UIEffectPop>().OnCloseDialog();

        LobbyPopupManager.Instance.EndPopup(LobbyPopupManager.PopupList.TEST_CHARACTER);
    }

    /// <summary>
    /// Does nothing during a scene change. Otherwise it asks the server to start the event game and
    /// selects the character only on success.
    /// </summary>
    private void StartEventGame()
    {
        if (ApplicationManager.Instance.IsChangeScene())
        {
            return;
        }

        ApplicationManager.Instance.m_gameNetClient.RequestUseEventCharacterGameStart(
                new GameNetClient.RequestInfo(EventRequestDelegate, true, true),
                m_charcterID);
    }

    private void EventRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        if (netErrorDefine == Server.NetErrorDefine.Success)
        {
            PlayerCharacterManager.Instance.SelectEventCharacter(m_charcterID);
        }
    }

    /// <summary>
    /// Waits the current delay, moves retryCount on, then repeats the remaining-cash request; for
    /// example, the third retry waits 10 s.
    /// </summary>
    private IEnumerator ReRequestCash()
    {
        Debug.Log("ReRequestCash");

        yield return new WaitForSeconds(retryDelayTIme[retryCount++]);

        ApplicationManager.Instance.m_gameNetClient.RequestCashRemain(
            new GameNetClient.RequestInfo(RequestDelegate, true, true)
            , m_flatform, m_cash.CashType);
    }

    /// <summary>
    /// On InvalidPurchaseInfo or NotArrived, while delays remain, it schedules a retry and returns
    /// early, skipping CompleteRequest. Once all five are used, it resets the buttons, zeroes
    /// retryCount and shows a slow-reply message. Other errors only reset the buttons.
    /// CompleteRequest runs on every path that does not schedule a retry.
    /// </summary>
    public void RequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        if (netErrorDefine == Server.NetErrorDefine.Success)
        {
            OnNoButtonClick();
        }
        else if (netErrorDefine == Server.NetErrorDefine.InvalidPurchaseInfo)
        {
            if (retryCount < retryDelayTIme.Length)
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
        else if (netErrorDefine == Server.NetErrorDefine.NotArrived)
        {
            if (retryCount < retryDelayTIme.Length)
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

    /// <summary>
    /// Sends the buy for this dialog's cash type with an empty Guid and the store's order fields;
    /// the reply goes to RequestDelegate.
    /// </summary>
    public void RequestBuy(string productID, string orderID, string purchaseToken, string signature, string originalJson, byte flatform)
    {
        ApplicationManager.Instance.m_gameNetClient.RequestBuyCash(new GameNetClient.RequestInfo(RequestDelegate, true, true),
            m_cash.CashType,
            System.Guid.Empty,
            productID,
            orderID,
            purchaseToken,
            signature,
            originalJson,
            flatform);
    }

    /// <summary>
    /// Exactly one button group ends up showing: group 1 when the server holds remaining cash for
    /// this item, otherwise group 0.
    /// </summary>
    void ResetButton()
    {
        m_buttonType0.SetActive(false);
        m_buttonType1.SetActive(false);

        if (ApplicationManager.Instance.m_gameNetClient.m_userCashRemain.GetCashRemain(m_flatform, m_cash.CashType) > 0)
        {
            m_buttonType1.SetActive(true);
        }
        else
        {
            m_buttonType0.SetActive(true);
        }
    }
}
