/*
 * Draws one card in the pet list. SetCharcterInfo fills it from PetCharacterManager for a pet id.
 * The bottom button either selects an owned pet or requests a limited-sale purchase. The level-up
 * button and the character animation both open PetInfoDialog for this pet. PetPanel fills cards by
 * index, and PetDialog finds them by the public m_data.
 */
using UnityEngine;
using Server;

public class PetItem : ButtonClickHandler
{
    private PetCharacter m_character;
    private PetInfo m_info;

    /// <summary>
    /// Public so PetDialog.GetPetItem can match cards by pet id. It stays null until
    /// SetCharcterInfo has run.
    /// </summary>
    public PetData m_data { get; set; }

    public PetLimitSale m_limitSale;

    public GameObject m_level;
    public GameObject m_bottomButton;
    public GameObject m_levelUpButton;
    public CharacterBottomButton m_characterBottomButton;

    public MNGUISpriteAnimation m_characterAni;

    public UISprite m_back;

    public UILabel m_nameLabel;
    public UILabel m_skillLabel_0;
    public UILabel m_skillLabel_1;
    public LevelBar m_levelBar;
    public PointLabel m_levelLabel;
    public UISprite m_gradeSprite; 

	// Use this for initialization
	void Start ()
    {
        RegisterButtonClickFuntion(m_bottomButton, OnClickBottomButton);
        RegisterButtonClickFuntion(m_levelUpButton, OnClickLevelUpButton);
        // Clicking the character animation opens the same info dialog as the level-up button.
        RegisterButtonClickFuntion(m_characterAni.gameObject, OnClickLevelUpButton);
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    /// <summary>
    /// Called for each list row by PetPanel's DragPanel callback and for a single card by
    /// PetDialog.RepaintItem.
    /// </summary>
    public void SetCharcterInfo(short id)
    {
        m_character = PetCharacterManager.Instance.GetCharacter(id);
        m_info = m_character.m_petInfo;
        m_data = m_info.m_petData;

        m_characterAni.SetAnimationData(m_character.m_aniData, PetDialog.Instance.GetAtlas(m_character));
        m_characterAni.StartAni();

        m_gradeSprite.spriteName = string.Format("grade_{0}", m_data.m_grade);
        m_gradeSprite.MakePixelPerfect();

        m_nameLabel.text = LocalizationManager.Instance.GetPetName(m_character.m_type);
        m_levelBar.SetLevel(m_info.m_level);
        m_levelLabel.OnChangeValue(m_info.m_level);

        m_skillLabel_0.text = m_character.GetSkillInfo(0, 0);
        m_skillLabel_1.text = m_character.GetSkillInfo(1, 0);

        // An owned card shows the purchase-card background and level, with a SELECT button if it
        // is the selected pet and a HAVE button otherwise. An unowned card hides the level and
        // shows the limited-sale timer and a GEM button carrying the cash price.
        if (m_info.m_activate == true)
        {
            m_back.spriteName = "pet_purchase_card";
            m_limitSale.gameObject.SetActive(false);
            m_level.SetActive(true);
            m_levelBar.SetLevel(m_info.m_level);
            m_levelLabel.OnChangeValue(m_info.m_level);

            if (PetCharacterManager.Instance.isSelected(m_character) == true)
            {
                m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.SELECT, 0);
            }
            else
            {
                m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.HAVE, 0);
            }
        }
        else
        {
            m_back.spriteName = "pet_card";
            m_limitSale.gameObject.SetActive(true);
            m_level.SetActive(false);
            m_limitSale.SetDateTime(m_data.m_limitedSaleDateTime);

            m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.GEM, m_data.m_limitedSaleCashPrice);
        }
    }

    private void OnClickBottomButton()
    {
        // The same button sends different requests depending on ownership: select for an owned
        // pet, limited-sale buy for one that is not owned.
        if (m_info.m_activate == true)
        {
            PetCharacterManager.Instance.RequestSelectPet(m_data.m_pet);
        }
        else
        {
            PetCharacterManager.Instance.RequestPetLimitedtBuy(m_data.m_pet);
        }
    }

    private void OnClickLevelUpButton()
    {
        // Opens the detail popup for this card's pet, which reads the atlas and stats again by id.
        GameObject gameObject = PanelManager.Instance.ShowDialog("PetInfoDialog");
        PetInfoDialog petInfoDialog = gameObject.GetComponent<PetInfoDialog>();
        petInfoDialog.SetCharacter(m_data.m_pet);
    }
}
