/*
 * Drives the main jewelry screen. On enable it fills the "have/total" label, shows the red dot
 * when any gamble counter is positive, and starts a half-second poll that toggles the event tag.
 * It also starts tutorial 1 until mission 147 is complete. Buttons switch to the shop or mix
 * panels, go back, or open the inventory dialog in ALL or HAVE lineup. Other code can reach the
 * dialog through the static Instance to repaint the whole list or a single card, looking each card
 * up by jewelry id among the list items of m_jewelryPanel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Server;

public class JewerlyDialog : ButtonClickHandler
{
	public UIAtlas m_atlas;
    public GameObject m_exitButton;
    public GameObject m_albumButton;
    public GameObject m_setupButton;
    public GameObject m_buyButton;
    public GameObject m_mixButton;
    public UILabel m_countLabel;
    public JewerlyPanel m_jewelryPanel;
    public GameObject m_redDotJewelry;
    public GameObject m_eventTag;

    static JewerlyDialog m_instance = null;
    public static JewerlyDialog Instance { get { return m_instance; } }

    /// <summary>
    /// The constructor stores the instance, so Instance points at whichever JewerlyDialog was
    /// constructed last.
    /// </summary>
    public JewerlyDialog()
    {
        m_instance = this;
    }

    void Start()
    {
        RegisterButtonClickFuntion(m_exitButton, OnClickExitButton);
        RegisterButtonClickFuntion(m_albumButton, OnClickAlbumButton);
        RegisterButtonClickFuntion(m_setupButton, OnClickSetupButton);
        RegisterButtonClickFuntion(m_buyButton, OnClickBuyButton);
        RegisterButtonClickFuntion(m_mixButton, OnClickMixButton);
    }

    void OnEnable()
    {
        m_countLabel.text = string.Format("{0}/{1}", 
                JewelryManager.Instance.GetHaveCount(),
                JewelryManager.Instance.GetTotalCount());

        UpdateReddotJewelry();

        StartCoroutine(CheckEventTag());

        // The tutorial runs on every enable until the server marks mission 147 complete.
        if(!ApplicationManager.Instance.m_gameNetClient.m_missions.IsCompleteMission(147))
        {
            LobbyTutorial.Instance.StartTutorial(1);
        }
    }

    /// <summary>
    /// The red dot shows as soon as any entry of m_jewelryGambleCount is 1 or more, and is hidden
    /// when all entries are below 1 or the array is empty.
    /// </summary>
    void UpdateReddotJewelry()
    {
        foreach(int flag in ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_jewelryGambleCount)
        {
            if(flag >= 1)
            {
                m_redDotJewelry.SetActive(true);
                return;
            }
        }
        m_redDotJewelry.SetActive(false);
    }

    /// <summary>
    /// The loop has no exit and rechecks the event every 0.5 seconds. Each OnEnable starts a new
    /// copy of it.
    /// </summary>
    IEnumerator CheckEventTag()
    {
        while(true)
        {
            bool performable = ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(EventData.Index.GambleJewelry);
            m_eventTag.SetActive(performable);

            yield return new WaitForSeconds(0.5f);
        }
    }
	// Update is called once per frame
    void Update()
    {

    }

    public UIAtlas GetAtlas()
    {
        return m_atlas;
    }

    public void Repaint()
    {
        m_jewelryPanel.RepaintList();
    }

    void OnClickBuyButton()
    {
        PanelManager.Instance.ChangePanel("JewerlyShopDialog");
    }

    void OnClickMixButton()
    {
        PanelManager.Instance.ChangePanel("JewerlyMixDialog");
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

    /// <summary>
    /// This does nothing when no list item shows the given id.
    /// </summary>
    public void RepaintItem(short id)
    {
        JewerlyItem item = GetJewerlyItem(id);
        if (item == null)
        {
            return;
        }
        item.SetCharcterInfo(id);
    }

    /// <summary>
    /// Scans the drag panel's list items in order and returns the first card whose m_data id
    /// matches, or null when none matches. Every list item's Target must carry a JewerlyItem with
    /// m_data already set.
    /// </summary>
    public JewerlyItem GetJewerlyItem(short id)
    {
        foreach (UIListItem listItem in m_jewelryPanel.DragPanel.List)
        {
            JewerlyItem item = listItem.Target.GetComponent<JewerlyItem>();
            if (item.m_data.m_jewelry == id)
            {
                return item;
            }
        }

        return null;
    }
    /// <summary>
    /// Returns the first card whose info is activated, or null when none is.
    /// </summary>
    public JewerlyItem GetActiveItem()
    {
        foreach (UIListItem listItem in m_jewelryPanel.DragPanel.List)
        {
            if (listItem.Target.GetComponent<JewerlyItem>().m_info.m_activate)
            {
                return listItem.Target.GetComponent<JewerlyItem>();
            }
        }
        return null;
    }
}
