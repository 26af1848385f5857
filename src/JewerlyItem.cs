/*
 * One card in the jewelry list. SetCharcterInfo pulls the jewelry for an id from JewelryManager
 * and draws it in one of two ways: as an activated card with level and an equip state, or as a
 * limited-sale card with a countdown and gem price. The bottom button either equips the jewelry or
 * requests a purchase, depending on activation. Tapping the icon or the level-up button opens
 * JewerlyInfoDialog for the same id.
 */
using Server;
using UnityEngine;

public class JewerlyItem : ButtonClickHandler
{
    public GameObject m_level;
    public JewerlyLimitSale m_limitSale;
    public GameObject m_bottomButton;
    public GameObject m_levelUpButton;

    public CharacterBottomButton m_characterBottomButton;

    public UISprite m_backSprite;
    public UISprite m_icon;
    public UILabel m_nameLabel;
    public UILabel m_skillLabel_0;
    public UILabel m_skillLabel_1;

    public LevelBar m_levelBar;
    public PointLabel m_levelLabel;

    public UISprite m_gradeSprite;

    /// <summary>
    /// These are set by SetCharcterInfo. The click handlers read them, so a click before the first
    /// SetCharcterInfo has no data to use.
    /// </summary>
    public Jewelry m_jewerly { get; set; }
    public JewelryInfo m_info { get; set; }
    public JewelryData m_data { get; set; }

    void Start()
    {
        RegisterButtonClickFuntion(m_bottomButton, OnClickBottomButton);
        RegisterButtonClickFuntion(m_levelUpButton, OnClickLevelUpButton);
        // The icon shares the level-up handler, so tapping it also opens the info popup.
        RegisterButtonClickFuntion(m_icon.gameObject, OnClickLevelUpButton);
    }

	// Update is called once per frame
    void Update()
    {

    }

    public void SetCharcterInfo(short id)
    {
        m_jewerly = JewelryManager.Instance.GetJewelry(id);
        m_info = m_jewerly.m_jewelryInfo;
        m_data = m_info.m_jewelryData;

        m_gradeSprite.spriteName = string.Format("grade_{0}", m_data.m_grade);
        m_icon.spriteName = string.Format("Jew{0:00}", m_data.m_jewelry);
        m_icon.MakePixelPerfect();

        m_nameLabel.text = LocalizationManager.Instance.GetJewerlyName(m_jewerly.m_jewelryType);
        m_skillLabel_0.text = m_jewerly.GetSkillInfo(0, 0);
        m_skillLabel_1.text = m_jewerly.GetSkillInfo(1, 0);

        if (m_info.m_activate)
        {
            m_backSprite.spriteName = "pet_purchase_card";
            m_limitSale.gameObject.SetActive(false);
            m_level.SetActive(true);
            m_levelBar.SetLevel(m_info.m_level);
            m_levelLabel.OnChangeValue(m_info.m_level);
            // A jewelry already in a slot shows the SELECT button type. Any other owned jewelry
            // shows HAVE.
            if (JewelryManager.Instance.isSloted(id))
            {
                m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.SELECT);
            }
            else
            {
                m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.HAVE);
            }
        }
        else
        {
            // An inactive jewelry is shown as a sale card. The countdown gets the sale end time,
            // and the bottom button shows the cash price with the GEM type.
            m_backSprite.spriteName = "pet_card";
            m_limitSale.gameObject.SetActive(true);
            m_level.SetActive(false);
            
            m_limitSale.SetDateTime(m_data.m_limitedSaleDateTime);
            m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.GEM, m_data.m_limitedSaleCashPrice);
        }
    }

    /// <summary>
    /// For an activated jewelry, this equips into the first empty slot. When GetEmptySlotIndex
    /// returns -1, it opens EquipJewerlyDialog to pick a slot instead. An inactive jewelry is
    /// bought.
    /// </summary>
    void OnClickBottomButton()
    {
        if (m_info.m_activate)
        {
            int index = JewelryManager.Instance.GetEmptySlotIndex();
            if (index == -1)
            {
                GameObject dialog = PanelManager.Instance.ShowDialog("EquipJewerlyDialog");
                dialog.GetComponent<EquipJewerlyDialog>().SetJewelry(m_jewerly);
            }
            else
            {
                // The slot index is narrowed to byte for the request, so only indexes 0 to 255
                // pass through unchanged.
                JewelryManager.Instance.RequestJewelrySlotEquip((byte)index, m_data.m_jewelry);
            }
        }
        else
        {
            JewelryManager.Instance.RequestJewelryBuy(m_data.m_jewelry);
        }
    }

    void OnClickLevelUpButton()
    {
        GameObject dialog = PanelManager.Instance.ShowDialog("JewerlyInfoDialog");
        dialog.GetComponent<JewerlyInfoDialog>().SetCharacter(m_data.m_jewelry);
    }
}
