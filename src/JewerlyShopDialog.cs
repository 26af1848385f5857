/*
 * Runs the jewelry gamble shop. It fills the coin and cash costs once in Start and shows the
 * "have/total" count. For each of the two gamble kinds, it shows either the free or the paid
 * widget based on the player's gamble counters. It also polls an event tag every half second. Each
 * gamble button sends a request whose flag is true when that kind's counter is at least 1. The
 * album and setup buttons open the inventory in ALL or HAVE lineup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JewerlyShopDialog : ButtonClickHandler
{
   public GameObject m_exitButton;
    public GameObject m_albumButton;
    public GameObject m_setupButton;
    public GameObject m_cashButton;
    public GameObject m_coinButton;

    public PointLabel m_cashCostLabel;
    public PointLabel m_coinCostLabel;

    public UILabel m_countLabel;

    public List<GameObject> m_frees;
    public List<GameObject> m_notFrees;

    public GameObject m_eventTag;

    static JewerlyShopDialog m_instance = null;
    public static JewerlyShopDialog Instance { get { return m_instance; } }

    public JewerlyShopDialog()
    {
        m_instance = this;
    }

    void Start()
    {
        RegisterButtonClickFuntion(m_exitButton, OnClickExitButton);
        RegisterButtonClickFuntion(m_albumButton, OnClickAlbumButton);
        RegisterButtonClickFuntion(m_setupButton, OnClickSetupButton);
        RegisterButtonClickFuntion(m_cashButton, OnClickCashButton);
        RegisterButtonClickFuntion(m_coinButton, OnClickCoinButton);

        // The costs are read only once, in Start, so later price changes are not shown until the
        // object starts again.
        m_cashCostLabel.OnChangeValue(Server.JewelrysData.GetGambleCashCost(false));
        m_coinCostLabel.OnChangeValue(Server.JewelrysData.GetGambleCoinCost());
        Repaint();
    }

    void OnEnable()
    {
        UpdateReddotJewerly();

        StartCoroutine(CheckEventTag());
    }

    /// <summary>
    /// Index 0 is coin and index 1 is cash, matching the button handlers. m_frees, m_notFrees and
    /// m_jewelryGambleCount each need at least two entries.
    /// </summary>
    void UpdateReddotJewerly()
    {
        for(int i = 0; i < 2; ++i)
        {
            if(ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_jewelryGambleCount[i] >= 1)
            {
                m_frees[i].SetActive(true);
                m_notFrees[i].SetActive(false);
            }
            else
            {
                m_frees[i].SetActive(false);
                m_notFrees[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// This loops without end every 0.5 seconds, and each OnEnable starts another copy.
    /// </summary>
    IEnumerator CheckEventTag()
    {
        while(true)
        {
            bool performable = ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(Server.EventData.Index.GambleJewelry);
            m_eventTag.SetActive(performable);

            yield return new WaitForSeconds(0.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Repaint()
    {
        m_countLabel.text = string.Format("{0}/{1}",
            JewelryManager.Instance.GetHaveCount(),
            JewelryManager.Instance.GetTotalCount());
    }
    
    /// <summary>
    /// With a cash counter of 1 or more, the request is sent with true. Otherwise it is sent with
    /// false. The coin button does the same with index 0.
    /// </summary>
    void OnClickCashButton()
    {
        if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_jewelryGambleCount[1] >= 1)
        {
            JewelryManager.Instance.RequestJewelryGamble(1, true);
            return;
        }
        
        JewelryManager.Instance.RequestJewelryGamble(1, false);
    }

    void OnClickCoinButton()
    {
        if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_jewelryGambleCount[0] >= 1)
        {
            JewelryManager.Instance.RequestJewelryGamble(0, true);
            return;
        }

        JewelryManager.Instance.RequestJewelryGamble(0, false);
    }

    void OnClickExitButton()
    {
        PanelManager.Instance.backPanel();
    }

    void OnClickAlbumButton()
    {
        GameObject inventory = PanelManager.Instance.ShowDialog("InventoryJewerlyDialog");
        inventory.GetComponent<InventoryJewerlyDialog>().
                    m_inventoryJewelryPanel.SetLineUp(Inventory.LineUP.ALL, null);
    }

    void OnClickSetupButton()
    {
        GameObject inventory = PanelManager.Instance.ShowDialog("InventoryJewerlyDialog");
        inventory.GetComponent<InventoryJewerlyDialog>().
                    m_inventoryJewelryPanel.SetLineUp(Inventory.LineUP.HAVE, null);       
    }


}
