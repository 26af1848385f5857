/*
 * Runs the pet gamble shop. Start wires the buttons, sets both gamble costs once and shows owned
 * over total. Each enable toggles free or paid markers per gamble from m_petGambleCount and starts
 * polling the event tag. The coin button sends gamble index 0 and the cash button sends index 1,
 * with a flag that is true when a free draw count is at least 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetShopDialog : ButtonClickHandler
{
    // Exit Button
    public GameObject m_exitButton;
    public GameObject m_albumButton;
    public GameObject m_setupButton;
    public GameObject m_cashButton;
    public GameObject m_coinButton;

    public PointLabel m_cashCostLabel;
    public PointLabel m_coinCostLabel;

    public UILabel m_countLabel;

    /// <summary>
    /// m_frees and m_notFrees are indexed 0 for the coin gamble and 1 for the cash gamble, so each
    /// needs at least two entries.
    /// </summary>
    public List<GameObject> m_frees;

    public List<GameObject> m_notFrees;

    public GameObject m_eventTag; // 펫 이벤트 태그
    public PetShopDialog()
    {
        m_instance = this;
    }

    // 유일 인스턴스를 리턴
    static private PetShopDialog m_instance = null;
    static public PetShopDialog Instance
    {
        get { return m_instance; }
    }

    // Use this for initialization
    void Start()
    {
        // 버튼 이벤트 등록
        RegisterButtonClickFuntion(m_exitButton, OnClickExitButton);
        RegisterButtonClickFuntion(m_albumButton, OnClickAlbumButton);
        RegisterButtonClickFuntion(m_setupButton, OnClickSetupButton);
        RegisterButtonClickFuntion(m_cashButton, OnClickCashButton);
        RegisterButtonClickFuntion(m_coinButton, OnClickCoinButton);

        // Costs are set once in Start and are not refreshed on later enables.
        m_cashCostLabel.OnChangeValue(Server.PetsData.GetGambleCashCost(false));
        m_coinCostLabel.OnChangeValue(Server.PetsData.GetGambleCoinCost());

        Repaint();
    }

    void OnEnable()
    {
        UpdateReddotPet();
        StartCoroutine(CheckEventTag());
    }

    private void UpdateReddotPet()
    {
        // For each of the two gambles, a count of at least 1 shows the free marker and hides the
        // paid one. For example, counts {1, 0} mark the coin gamble free and the cash gamble paid.
        for (int i = 0; i < 2; ++i)
        {
            if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_petGambleCount[i] >= 1)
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

    private IEnumerator CheckEventTag()
    {
        while (true)
        {
            m_eventTag.SetActive(ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(Server.EventData.Index.GamblePet));
            // Polls every half second while the GameObject stays active, and each enable starts a
            // new loop.
            yield return new WaitForSeconds(0.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Repaint()
    {
        // The total here is the size of m_characterList, while PetDialog uses GetTotalCount.
        m_countLabel.text = string.Format("{0}/{1}", PetCharacterManager.Instance.GetHaveCount(), PetCharacterManager.Instance.m_characterList.Count);
    }
    // 메뉴 선택
    void OnClickCashButton()
    {
        // Gamble index 1 is the cash gamble. The second argument is true when the player has a
        // free count for it.
        if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_petGambleCount[1] >= 1)
        {
            PetCharacterManager.Instance.RequestPetGamble(1, true, false);
        }
        else
        {
            PetCharacterManager.Instance.RequestPetGamble(1, false, false);
        }
    }

    void OnClickCoinButton()
    {
        // Gamble index 0 is the coin gamble, with the same free-count check as the cash button.
        if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_petGambleCount[0] >= 1)
        {
            PetCharacterManager.Instance.RequestPetGamble(0, true, false);
        }
        else
        {
            PetCharacterManager.Instance.RequestPetGamble(0, false, false);
        }
    }

    void OnClickExitButton()
    {
        PanelManager.Instance.backPanel();
    }

    void OnClickAlbumButton()
    {
        GameObject dialog = PanelManager.Instance.ShowDialog("InventoryPetDialog");
        InventoryPetDialog script = dialog.GetComponent<InventoryPetDialog>();
        // Opens the inventory pet dialog with the ALL lineup, as PetDialog does, while the setup
        // button below uses HAVE.
        script.m_inventoryPetPanel.SetLineUp(Inventory.LineUP.ALL, null, false);
    }

    void OnClickSetupButton()
    {
        GameObject dialog = PanelManager.Instance.ShowDialog("InventoryPetDialog");
        InventoryPetDialog script = dialog.GetComponent<InventoryPetDialog>();
        script.m_inventoryPetPanel.SetLineUp(Inventory.LineUP.HAVE, null, false);
    }
}
