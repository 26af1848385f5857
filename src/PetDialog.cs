/*
 * Runs the lobby pet screen. Start wires its buttons to panel changes or to the inventory pet
 * dialog opened with different lineups. Each enable refreshes the owned-count label and the red
 * dot, starts polling the event tag, and starts the lobby tutorial while mission 146 is
 * incomplete. The static Instance lets the other pet views fetch sprite atlases through GetAtlas
 * and lets the list be redrawn through Repaint and RepaintItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetDialog : ButtonClickHandler
{
    // Atlas List
    public List<UIAtlas> m_atlasList;

    // Exit Button
    public GameObject m_exitButton;
    public GameObject m_albumButton;
    public GameObject m_setupButton;
    public GameObject m_buyButton;
    public GameObject m_mixButton;

    public UILabel m_countLabel;

    // Panel
    public PetPanel m_petPanel;

    public GameObject m_redDotPet; // 펫 레드닷

    public GameObject m_eventTag; // 펫 이벤트 태그
    /// <summary>
    /// Stores this object as the shared instance, so the most recent construction wins.
    /// PetInfoDialog, PetItem, PetMixItem and PetMixResultItem call PetDialog.Instance.GetAtlas, so
    /// one must have been constructed before they draw.
    /// </summary>
    public PetDialog()
    {
        m_instance = this;
    }

    // 유일 인스턴스를 리턴
    static private PetDialog m_instance = null;
    static public PetDialog Instance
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
        RegisterButtonClickFuntion(m_buyButton, OnClickBuyButton);
        RegisterButtonClickFuntion(m_mixButton, OnClickMixButton);
    }

    /// <summary>
    /// The label shows owned over total, for example "4/20".
    /// </summary>
    void OnEnable()
    {
        m_countLabel.text = string.Format("{0}/{1}", PetCharacterManager.Instance.GetHaveCount(), PetCharacterManager.Instance.GetTotalCount());
        UpdateReddotPet();
        // The coroutine loops with no end condition. Unity stops it when the GameObject is
        // deactivated, and the next enable starts a new one.
        StartCoroutine(CheckEventTag());

        if (false == ApplicationManager.Instance.m_gameNetClient.m_missions.IsCompleteMission(146))
        {
            LobbyTutorial.Instance.StartTutorial(0);
        }
    }

    /// <summary>
    /// The red dot is shown as soon as any entry of m_petGambleCount is at least 1. For example,
    /// {0, 2} shows it, while {0, 0} or an empty array hides it.
    /// </summary>
    private void UpdateReddotPet()
    {
        foreach (int count in ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_petGambleCount)
        {
            if (count >= 1)
            {
                m_redDotPet.SetActive(true);
                return;
            }
        }
        m_redDotPet.SetActive(false);
    }

    private IEnumerator CheckEventTag()
    {
        while (true)
        {
            m_eventTag.SetActive(ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(Server.EventData.Index.GamblePet));
            yield return new WaitForSeconds(0.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The pet id is used directly as the atlas index. An id at or past the list size is replaced
    /// by a random index in [0, Count), since the int overload of Random.Range excludes the
    /// maximum. With 5 atlases and id 7, one of atlases 0 to 4 is returned.
    /// </summary>
    public UIAtlas GetAtlas(PetCharacter character)
    {
        int id = character.m_petInfo.m_petData.m_pet;
        if (id >= m_atlasList.Count)
        {
            id = Random.Range(0, m_atlasList.Count);
        }

        return m_atlasList[id];
    }

    /// <summary>
    /// No range check here, so the id must be a valid index into m_atlasList.
    /// </summary>
    public UIAtlas GetAtlas(short id)
    {
        int intId = (int)id;
        return m_atlasList[intId];
    }

    public void Repaint()
    {
        m_petPanel.RepaintList();
    }

    private void OnClickBuyButton()
    {
        PanelManager.Instance.ChangePanel("PetShopDialog");
    }

    private void OnClickMixButton()
    {
        PanelManager.Instance.ChangePanel("PetMixDialog");
    }

   
    void OnClickExitButton()
    {
        PanelManager.Instance.backPanel();
    }

    void OnClickAlbumButton()
    {
        GameObject dialog = PanelManager.Instance.ShowDialog("InventoryPetDialog");
        InventoryPetDialog script = dialog.GetComponent<InventoryPetDialog>();
        script.m_inventoryPetPanel.SetLineUp(Inventory.LineUP.ALL, null, false);
    }

    void OnClickSetupButton()
    {
        GameObject dialog = PanelManager.Instance.ShowDialog("InventoryPetDialog");
        InventoryPetDialog script = dialog.GetComponent<InventoryPetDialog>();
        script.m_inventoryPetPanel.SetLineUp(Inventory.LineUP.HAVE, null, false);
    }

    /// <summary>
    /// Scans the items currently built in the drag panel and returns the first card whose pet id
    /// matches, or null if none does.
    /// </summary>
    public PetItem GetPetItem(short petID)
    {
        foreach (UIListItem item in m_petPanel.DragPanel.List)
        {
            if (item.Target.GetComponent<PetItem>().m_data.m_pet == petID)
            {
                return item.Target.GetComponent<PetItem>();
            }
        }

        return null;
    }

    /// <summary>
    /// Quietly does nothing when the pet has no card in the current list.
    /// </summary>
    public void RepaintItem(short id)
    {
        PetItem item = GetPetItem(id);
        if (item == null)
            return;

        item.SetCharcterInfo(id);
    }
}
