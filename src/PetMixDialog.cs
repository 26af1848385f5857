/*
 * Runs the pet mixing screen. Clicking a box clears it, remembers it in m_currentSelectBox and
 * opens the inventory pet dialog in MIX lineup, passing the other box's pet. The chosen pet comes
 * back through SetMixBox. The coin and cash buttons require both boxes to be filled before
 * RequestMix sends both pet ids with type 0 or 1. The result arrives through SetResult, which
 * plays the effect, clears the boxes and shows a failure notice or the new pet in a present
 * dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Server;

public class PetMixDialog : ButtonClickHandler
{
    public GameObject m_mixEffect;
    public GameObject m_exitButton;
    public PetMixItem m_leftBox;
    public PetMixItem m_rightBox;
    public GameObject m_coinMixButton;
    public GameObject m_cashMixButton;
    public PointLabel m_costLabelCoin;
    public PointLabel m_costLabelCash;

    public PetMixResultItem m_resultItem;

    /// <summary>
    /// This is the box that SetMixBox fills. It is set only by the left or right box click and is
    /// null before either click.
    /// </summary>
    private PetMixItem m_currentSelectBox;

    private bool isChanged = true;

    public PetMixDialog()
    {
        m_instance = this;
    }

    private static PetMixDialog m_instance = null;
    public static PetMixDialog Instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// Handlers are registered in Awake, which runs before the first OnEnable.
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
	void Start ()
    {
	
	}

    void OnEnable()
    {
        // Each enable clears both boxes, their costs and the result slot.
        Reset();
        m_resultItem.Reset();
    }

	// Update is called once per frame
	void Update ()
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
    /// Costs are taken from the left box when it is filled, otherwise from the right box, otherwise
    /// set to 0. For example, with only the right box filled, that pet's coin and cash mix costs
    /// are shown.
    /// </summary>
    public void RepaintCost()
    {
        if (m_leftBox.IsHave() == true)
        {
            m_costLabelCoin.OnChangeValue(m_leftBox.GetCoinCost());
            m_costLabelCash.OnChangeValue(m_leftBox.GetCashCost());
        }
        else if (m_rightBox.IsHave() == true)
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

    /// <summary>
    /// Entry point for a mix result. A petID of -1 is treated as failure by ShowEffect.
    /// </summary>
    public void SetResult(short petID, bool isLevelup, long coin)
    {
        StartCoroutine(ShowEffect(petID, isLevelup, coin));
     }

    private IEnumerator ShowEffect(short petID, bool isLevelup, long coin)
    {
        SoundManager.Instance.PlaySound("compose");

        m_mixEffect.SetActive(true);

        // The do-while yields at least one frame. It continues only once m_mixEffect is no longer
        // active in the hierarchy, so the rest of the coroutine waits for that.
        do
        {
            yield return null;
        }
        while (m_mixEffect.activeInHierarchy == true);


        // Clears both boxes and the costs before the result is shown. The result slot is not reset
        // here, so it keeps the new pet.
        Reset();

        if (petID == -1)
        {
            PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("아쉽지만.. 실패군요.."), ModalDialogInfo.ButtonType.OK_ONLY));
        }
        else
        {
            m_resultItem.SetCharacter(petID);
            // Builds a present entry for the new pet so the PRESENT modal can show it, with
            // EndResult as the OK callback.
            Server.PresentInfo PetPresent = new Server.PresentInfo();
            PetPresent.SetPet(PetCharacterManager.Instance.GetCharacter(petID).m_petInfo.m_petData.m_pet, 0);
            ModalDialogInfo info = new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, PetPresent, isLevelup,
                                EndResult, (ModalDialog.OnNoFunction)null, ModalDialogInfo.ButtonType.OK_ONLY, 0);

            PopupDialogManager.Instance.AddModalDialog(info);
        }
    }

    /// <summary>
    /// Advances the lobby tutorial only when it exists and is active in the hierarchy.
    /// </summary>
    private void EndResult()
    {
        if (LobbyTutorial.Instance != null && LobbyTutorial.Instance.gameObject.activeInHierarchy == true)
        {
            LobbyTutorial.Instance.OnEndDelegate();
        }
    }

    /// <summary>
    /// Needs a prior box click, because m_currentSelectBox is null until then.
    /// </summary>
    public void SetMixBox(short id)
    {
        m_currentSelectBox.SetPet(id);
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

        GameObject gameObject = PanelManager.Instance.ShowDialog("InventoryPetDialog");
        InventoryPetDialog script = gameObject.GetComponent<InventoryPetDialog>();
        // The right box's current pet, which may be null, goes to the MIX lineup. OnClickRightBox
        // mirrors this with the left box.
        script.m_inventoryPetPanel.SetLineUp(Inventory.LineUP.MIX, m_rightBox.GetCurrent(), false);
    }

    void OnClickRightBox()
    {
        m_resultItem.Reset();
        m_rightBox.Reset();
        m_currentSelectBox = m_rightBox;
        RepaintCost();

        GameObject gameObject = PanelManager.Instance.ShowDialog("InventoryPetDialog");
        InventoryPetDialog script = gameObject.GetComponent<InventoryPetDialog>();
        script.m_inventoryPetPanel.SetLineUp(Inventory.LineUP.MIX, m_leftBox.GetCurrent(), false);
    }

    void OnClickResultBox()
    {
        if (m_resultItem.IsHave() == false)
        {
            return;
        }

        GameObject gameObject = PanelManager.Instance.ShowDialog("PetInfoDialog");
        PetInfoDialog petInfoDialog = gameObject.GetComponent<PetInfoDialog>();
        // The result slot's collider is enabled only while a pet is set, and the IsHave check
        // above covers calls made while it is empty.
        petInfoDialog.SetCharacter(m_resultItem.GetCurrentId());
    }

    void OnClickCoinMixButton()
    {
        // Both boxes must hold a pet, otherwise a message is shown and nothing is sent. The coin
        // button sends type 0 and the cash button sends type 1.
        if (m_leftBox.IsHave() == false || m_rightBox.IsHave() == false)
        {
            PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText("합성을 하려면 합성 재료를 모두 넣어야 해요."));
            return;
        }

        RequestMix(0);
    }

    void OnClickCashMixButton()
    {
        if (m_leftBox.IsHave() == false || m_rightBox.IsHave() == false)
        {
            PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText("합성을 하려면 합성 재료를 모두 넣어야 해요."));
            return;
        }

        RequestMix(1);
    }


    private void RequestMix(byte type)
    {
        // Sends the mix type with the left and right pets' ids.
        PetCharacterManager.Instance.RequestMix(type, m_leftBox.GetCurrent().m_petInfo.m_petData.m_pet, m_rightBox.GetCurrent().m_petInfo.m_petData.m_pet);
    }
}
