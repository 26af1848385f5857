/*
 * Shows details and a buy button for one selected upgrade or boost. OnChangeItem stores the
 * selection and Repaint runs SetIcon, SetCost, SetInfo and SetButtonLabel in that order. SetCost
 * must come before SetButtonLabel, because the label reads the m_cost it computes. Upgrades and
 * boosts are told apart by whether the enum name contains "BOOST". A buy click checks coins
 * against m_cost, then sends a level-up request or a BoostManager boost purchase.
 */
using UnityEngine;
using Server;

public class InfoBox : ButtonClickHandler
{
    /// <summary>
    /// Upgrade values are negative, so they never clash with boost values 0 to 5. Those boost
    /// values double as boost indices in SetInfo and SetCost.
    /// </summary>
    public enum BoostItemType
    {
        UPGRADE_STAMINA = -10,
        UPGRADE_FOOD = -11,
        UPGRADE_FEVER = -12,
        BOOST_Bacchus = 0,
        BOOST_SpringWatch=1,
        BOOST_Milk200ml=2,
        BOOST_TreasureMap=3,
        BOOST_StandardOfPoint=4,
        BOOST_StandardOfCoin=5,
    }

    private GameReadyItem m_currentReadyItem;

    /// <summary>
    /// Start repaints unconditionally, so the stamina upgrade is shown first even though
    /// OnChangeItem would skip an unchanged value.
    /// </summary>
    public BoostItemType m_currentItem = BoostItemType.UPGRADE_STAMINA;

    public UILabel m_nameLabel;


    public PointLabel m_costLabel;
    public UISprite m_costSprite;
    public UILabel m_infoLabel;

    public GameObject m_buyButton;
    public UILabel m_buttonLabel;
    public UISprite m_buttonBack;



    public UISprite m_iconBack;
    public UISprite m_iconSprite;

    /// <summary>
    /// Cost last computed by SetCost and read by the buy click and SetButtonLabel; an enum value
    /// SetCost does not handle keeps the previous cost.
    /// </summary>
    private long m_cost = 0;
    // Use this for initialization
    void Start ()
    {
        RegisterButtonClickFuntion(m_buyButton, OnClickBuyButton);
        Repaint();
    }
   
	
	// Update is called once per frame
	void Update ()
    {
	   
	}

    void OnClickBuyButton()
    {

       

        // The cost is cast to int for the coin check, and the click stops there when coins fall
        // short.
        if (PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.coin, (int)m_cost) == false)
        {
            return;
        }

        // The upgrade sound plays only after the coin check passes.
        SoundManager.Instance.PlaySound("ui_upgrade_button");

        switch (m_currentItem)
        {
            case BoostItemType.UPGRADE_STAMINA:
                // The three upgrades go straight to the network client, with BoostManager's
                // RequestDelegate handling the reply.
                ApplicationManager.Instance.m_gameNetClient.RequestStaminaLevelUp(new GameNetClient.RequestInfo(BoostManager.Instance.RequestDelegate, true, true));

                break;
            case BoostItemType.UPGRADE_FOOD:
                ApplicationManager.Instance.m_gameNetClient.RequestFoodLevelUp(new GameNetClient.RequestInfo(BoostManager.Instance.RequestDelegate, true, true));
                break;
            case BoostItemType.UPGRADE_FEVER:
                ApplicationManager.Instance.m_gameNetClient.RequestFeverLevelUp(new GameNetClient.RequestInfo(BoostManager.Instance.RequestDelegate, true, true));
                break;
            case BoostItemType.BOOST_Bacchus:

                // Boost purchases go through BoostManager, which receives the matching BoostData
                // type.
                BoostManager.Instance.RequestBoostBuy(BoostData.Type.Bacchus);
                break;
            case BoostItemType.BOOST_SpringWatch:
                BoostManager.Instance.RequestBoostBuy(BoostData.Type.SpringWatch);

                break;
            case BoostItemType.BOOST_Milk200ml:

                BoostManager.Instance.RequestBoostBuy(BoostData.Type.Milk200ml);

                break;
            case BoostItemType.BOOST_TreasureMap:

                BoostManager.Instance.RequestBoostBuy(BoostData.Type.TreasureMap);

                break;
            case BoostItemType.BOOST_StandardOfPoint:

                BoostManager.Instance.RequestBoostBuy(BoostData.Type.StandardOfPoint);

                break;
            case BoostItemType.BOOST_StandardOfCoin:

                BoostManager.Instance.RequestBoostBuy(BoostData.Type.StandardOfCoin);

                break;
            default:

                break;

        }


    }

    /// <summary>
    /// Order matters: SetCost updates m_cost before SetButtonLabel uses it to pick the max-level
    /// state.
    /// </summary>
    public void Repaint()
    {
        SetIcon();
        SetCost();
        SetInfo();
        SetButtonLabel();
    }

    void SetIcon()
    {
        m_iconSprite.spriteName = GetSpriteName();
        m_iconSprite.MakePixelPerfect();

    }

    string GetSpriteName()
    {
        switch (m_currentItem)
        {
            case BoostItemType.UPGRADE_STAMINA:
                return "ready_health";
                
            case BoostItemType.UPGRADE_FOOD:
                return "ready_food";
                
            case BoostItemType.UPGRADE_FEVER:
                return "ready_time";
                
            case  BoostItemType.BOOST_Bacchus:
                return "b_boost_0";
               
            case BoostItemType.BOOST_SpringWatch:
                return "b_boost_1";
               
            case BoostItemType.BOOST_Milk200ml:
                return "b_boost_2";
              
            case BoostItemType.BOOST_TreasureMap:
                return "b_boost_3";
                
            case BoostItemType.BOOST_StandardOfPoint:
                return "b_boost_4";
                
            case BoostItemType.BOOST_StandardOfCoin:
                return "b_boost_5";
                
            default:
                return "readay_health";
               
        }
    }
    

    void SetInfo()
    {

        // Every boost name starts with BOOST_ and every upgrade name with UPGRADE_, so this test
        // splits the two groups.
        if (m_currentItem.ToString().Contains("BOOST"))
        {
            // Boost values 0 to 5 are cast directly to the short id that GetBoost expects.
            Boost boost = BoostManager.Instance.GetBoost((short)m_currentItem);
            m_nameLabel.text = boost.m_name;
            m_infoLabel.text = boost.m_description;
        }
        else
        {

            PlayerInfo playerInfo = ApplicationManager.Instance.m_gameNetClient.m_playerInfo;

            switch (m_currentItem)
            {
                case BoostItemType.UPGRADE_STAMINA:
                    m_nameLabel.text = LocalizationManager.Instance.GetText("체력 강화");

                    // Below level 20 the text shows level times 5, so level 4 reads 20. Level 20
                    // or above shows the top-level message.
                    if (playerInfo.m_staminaLevel < 20)
                    {
                        m_infoLabel.text = string.Format(LocalizationManager.Instance.GetText("으샤샤샤!!!\n체력이 {0} 더 강해져요."), playerInfo.m_staminaLevel *5);
                    }
                    else
                    {
                        m_infoLabel.text = LocalizationManager.Instance.GetText("짝!짝!짝!\n우왕~ 최고레벨을 달성했어요");

                    }

                    break;
                case BoostItemType.UPGRADE_FOOD:

                    m_nameLabel.text = LocalizationManager.Instance.GetText("사탕 강화");

                    // The food text is looked up by the level minus one as a string, so level 3
                    // uses "2".
                    m_infoLabel.text =LocalizationManager.Instance.GetFoodInfo((playerInfo.m_foodLevel-1)+"");
       
                    break;
                case BoostItemType.UPGRADE_FEVER:
                     m_nameLabel.text = LocalizationManager.Instance.GetText("피버타임 강화");

                    if (playerInfo.m_feverLevel < 20)
                    {
                        // Fever time is 6.5 plus 0.2 seconds per level, so level 5 shows 7.5.
                        m_infoLabel.text = string.Format(LocalizationManager.Instance.GetText("이얏호~~!!!\n피버타임이 {0}초로 늘어나요."), 6.5f + playerInfo.m_feverLevel * 0.2f);
                    }
                    else
                    {
                        m_infoLabel.text = LocalizationManager.Instance.GetText("짝!짝!짝!\n우왕~ 최고레벨을 달성했어요");

                    }
                    break;
                default:
                    break;
            }
        }
    }

    void SetCost()
    {
        switch (m_currentItem)
        {
            case BoostItemType.UPGRADE_STAMINA:
                m_cost= ApplicationManager.Instance.m_gameNetClient.m_playerInfo.GetCoinForStaminaLevelUp();
               
                break;
            case BoostItemType.UPGRADE_FOOD:
                m_cost = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.GetCoinForFoodLevelUp();
              
                break;
            case BoostItemType.UPGRADE_FEVER:
                m_cost = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.GetCoinForFeverLevelUp();
                
                break;
          
            case BoostItemType.BOOST_Bacchus:
                // The boost indices 0 to 5 passed here mirror the enum values of the boost cases.
                m_cost = ApplicationManager.Instance.m_gameNetClient.m_boosts.GetBoostInfo(0).m_boostData.m_coinCost;
                
                break;
            case BoostItemType.BOOST_SpringWatch:
                m_cost = ApplicationManager.Instance.m_gameNetClient.m_boosts.GetBoostInfo(1).m_boostData.m_coinCost;
                break;
            case BoostItemType.BOOST_Milk200ml:
                m_cost = ApplicationManager.Instance.m_gameNetClient.m_boosts.GetBoostInfo(2).m_boostData.m_coinCost;
                break;
            case BoostItemType.BOOST_TreasureMap:
                m_cost = ApplicationManager.Instance.m_gameNetClient.m_boosts.GetBoostInfo(3).m_boostData.m_coinCost;
                break;
            case BoostItemType.BOOST_StandardOfPoint:
                m_cost = ApplicationManager.Instance.m_gameNetClient.m_boosts.GetBoostInfo(4).m_boostData.m_coinCost;
                break;
            case BoostItemType.BOOST_StandardOfCoin:
                m_cost = ApplicationManager.Instance.m_gameNetClient.m_boosts.GetBoostInfo(5).m_boostData.m_coinCost;
                break;
            default:
                break;
        }

        // A cost above 99999 hides both the cost label and the coin sprite; for upgrades
        // SetButtonLabel treats the same value as the top level. For example, 100000 is hidden,
        // while 99999 is still shown.
        if(m_cost>99999){

            m_costSprite.gameObject.SetActive(false);
            m_costLabel.gameObject.SetActive(false);

        }
        else{
            m_costSprite.gameObject.SetActive(true);
            m_costLabel.gameObject.SetActive(true);
            m_costLabel.OnChangeValue(m_cost);
        }

    }

    void SetButtonLabel()
    {

        // Boosts can always be bought; only upgrades can reach the disabled top-level state.
        if (m_currentItem.ToString().Contains("BOOST"))
        {
            m_buyButton.GetComponent<BoxCollider>().enabled = true;
            m_buttonLabel.text = LocalizationManager.Instance.GetText("구매하기");
            m_buttonBack.spriteName = "ready_buy";
        }
        else if (m_cost >99999)
        {
            // Disabling the collider stops clicks from reaching the buy button while it shows the
            // top-level text and grey sprite.
            m_buyButton.GetComponent<BoxCollider>().enabled = false;
            m_buttonLabel.text = LocalizationManager.Instance.GetText("최고 레벨");
            m_buttonBack.spriteName = "ready_buy_g";
        }
        else
        {
            m_buyButton.GetComponent<BoxCollider>().enabled = true;
            m_buttonLabel.text = LocalizationManager.Instance.GetText("업그레이드");
            m_buttonBack.spriteName = "ready_buy";

        }

    }

    /// <summary>
    /// Picking the item already shown does nothing; GameReady calls Repaint directly when it needs
    /// fresh values.
    /// </summary>
    public void OnChangeItem(BoostItemType type)
    {
        if (m_currentItem != type)
        {
            m_currentItem = type;

            Repaint();
        }
    }
}
