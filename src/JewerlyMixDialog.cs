/*
 * Runs the jewelry combine screen, which has two input boxes and one result box. Tapping a box
 * clears it, remembers it as m_currentSelectBox and opens the inventory in MIX lineup, passing the
 * other box's jewelry. SetMixBox then fills the remembered box and recomputes the shown costs. The
 * coin and cash buttons need both boxes filled and send a mix request of type 0 or 1. SetResult
 * plays the combine effect, waits for it to finish, clears the inputs, shows the result and queues
 * a present popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Server;

public class JewerlyMixDialog : ButtonClickHandler
{
    public GameObject m_mixEffect;
    public GameObject m_exitButton;
    public JewerlyMixItem m_leftBox;
    public JewerlyMixItem m_rightBox;
    public GameObject m_coinMixButton;
    public GameObject m_cashMixButton;
    public PointLabel m_costLabelCoin;
    public PointLabel m_costLabelCash;
    public JewerlyMixResultItem m_resultItem;
    JewerlyMixItem m_currentSelectBox;

    

    static JewerlyMixDialog m_instance = null;
    public static JewerlyMixDialog Instance { get { return m_instance; } }

    bool isChanged = true;

    public JewerlyMixDialog()
    {
        m_instance = this;
    }

    /// <summary>
    /// Click handlers are registered in Awake, so they exist before the first OnEnable calls Reset.
    /// </summary>
    void Awake()
    {
        RegisterButtonClickFuntion(m_exitButton, OnClickExitButton);
        RegisterButtonClickFuntion(m_leftBox.gameObject, OnClickLeftBox);
        RegisterButtonClickFuntion(m_rightBox.gameObject, OnClickRightBox);
        RegisterButtonClickFuntion(m_resultItem.gameObject, OnClickResultBox);
        RegisterButtonClickFuntion(m_coinMixButton, OnClickCoinMixButton);
        RegisterButtonClickFuntion(m_cashMixButton, OnClickCashMixButton);
    }

	// Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// Each time the screen opens, both inputs and the result start empty, and the costs read 0.
    /// </summary>
    void OnEnable()
    {
        Reset();
        m_resultItem.Reset();
    }
	// Update is called once per frame
    void Update()
    {

    }

    public void Repaint()
    {

    }

    public void Reset()
    {
        m_leftBox.Reset();
        m_rightBox.Reset();
        RepaintCost();
    }

    /// <summary>
    /// The left box wins when both are filled. For example, with the left box empty and the right
    /// box holding a jewelry, the right box's coin and cash costs are shown. With both boxes empty,
    /// both labels show 0.
    /// </summary>
    public void RepaintCost()
    {
        if (m_leftBox.IsHave())
        {
            m_costLabelCoin.OnChangeValue(m_leftBox.GetCoinCost());
            m_costLabelCash.OnChangeValue(m_leftBox.GetCashCost());
        }
        else if (m_rightBox.IsHave())
        {
            m_costLabelCoin.OnChangeValue(m_rightBox.GetCoinCost());
            m_costLabelCash.OnChangeValue(m_rightBox.GetCashCost());
        }
        else
        {
            m_costLabelCoin.OnChangeValue(0);
            m_costLabelCash.OnChangeValue(0);
        }
    }

    public void SetResult(short jewelryID, bool isLevelUp)        
    {
        StartCoroutine(ShowEffect(jewelryID, isLevelUp));
    }

    /// <summary>
    /// After activating m_mixEffect, this waits frame by frame until that object is inactive in the
    /// hierarchy. The result is shown only after that, so the effect object must deactivate itself.
    /// </summary>
    IEnumerator ShowEffect(short jewelryID, bool isLevelUp)
    {
        SoundManager.Instance.PlaySound("compose");


        m_mixEffect.SetActive(true);
        do
        {
            yield return null;
        }
        while (m_mixEffect.activeInHierarchy);

        Reset();

        m_resultItem.SetJewelry(jewelryID);
        PresentInfo JewelryPresent = new PresentInfo();
        // The present carries the jewelry id with 0 as its second argument.
        JewelryPresent.SetJewelry(JewelryManager.Instance.GetJewelry(jewelryID).m_jewelryInfo.m_jewelryData.m_jewelry, 0);
        ModalDialogInfo info = new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, JewelryPresent, isLevelUp, null, null);
        PopupDialogManager.Instance.AddModalDialog(info);
    }

    /// <summary>
    /// The target is whichever box was tapped last. m_currentSelectBox is null until either box has
    /// been tapped.
    /// </summary>
    public void SetMixBox(short id)
    {
        m_currentSelectBox.SetJewelry(id);
        RepaintCost();
    }

    void OnClickExitButton()
    {
        PanelManager.Instance.backPanel();
    }

    void OnClickLeftBox()
    {
        m_resultItem.Reset();
        m_leftBox.Reset();

        m_currentSelectBox = m_leftBox;

        RepaintCost();
        GameObject inven = PanelManager.Instance.ShowDialog("InventoryJewerlyDialog");
        // The right box's current jewelry, possibly null, is handed to the inventory along with
        // the MIX lineup.
        inven.GetComponent<InventoryJewerlyDialog>().m_inventoryJewelryPanel.SetLineUp(Inventory.LineUP.MIX, m_rightBox.GetCurrent());                 
    }


    void OnClickRightBox()
    {
        m_resultItem.Reset();
        m_rightBox.Reset();

        m_currentSelectBox = m_rightBox;

        RepaintCost();
        GameObject inven = PanelManager.Instance.ShowDialog("InventoryJewerlyDialog");
        inven.GetComponent<InventoryJewerlyDialog>().m_inventoryJewelryPanel.SetLineUp(Inventory.LineUP.MIX, m_leftBox.GetCurrent());
    }


    void OnClickResultBox()
    {
        if (!m_resultItem.IsHaveJewerly())
        {
            return;
        }

        GameObject dialog = PanelManager.Instance.ShowDialog("JewerlyInfoDialog");
        dialog.GetComponent<JewerlyInfoDialog>().SetCharacter(m_resultItem.GetCurrentId());
    }

    /// <summary>
    /// Returns zero, one or two jewelries, with the left box first, skipping empty boxes.
    /// </summary>
    List<Jewelry> GetSelectJewelryList()
    {
        List<Jewelry> jewelrys = new List<Jewelry>();

        Jewelry j = m_leftBox.GetCurrent();
        if (j != null)
        {
            jewelrys.Add(j);
        }

        j = m_rightBox.GetCurrent();
        if (j != null)
        {
            jewelrys.Add(j);
        }

        return jewelrys;
    }

    void OnClickCoinMixButton()
    {
        // Both boxes must hold a jewelry. Otherwise a localized popup is shown and no request is
        // sent.
        if(!m_leftBox.IsHave()
                || !m_rightBox.IsHave())
        {
            PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText("합성을 하려면 합성 재료를 모두 넣어야 해요."));
            return; 
        }

        RequestMix((byte)0);
    }

    void OnClickCashMixButton()
    {
        if(!m_leftBox.IsHave()
            || !m_rightBox.IsHave())
        {
            PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText("합성을 하려면 합성 재료를 모두 넣어야 해요."));
            return;
        }

        RequestMix((byte)1);
    }

    /// <summary>
    /// Both boxes must be filled. The two click handlers check this before calling, and the type is
    /// 0 for the coin button and 1 for the cash button.
    /// </summary>
    void RequestMix(byte type)
    {
        JewelryManager.Instance.RequestJewelryMix(type,
                m_leftBox.GetCurrent().m_jewelryInfo.m_jewelryData.m_jewelry,
                m_rightBox.GetCurrent().m_jewelryInfo.m_jewelryData.m_jewelry);
    }
}
