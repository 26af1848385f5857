/*
 * One cell in the pet list. SetPetCharacter looks the pet up by id and fills the grade, atlas,
 * icon and background, dimming pets that are not activated. A click hands the pet to the mix
 * dialog and closes the inventory when that dialog is active, or opens the pet info dialog
 * otherwise.
 */
using Server;
using UnityEngine;

public class InventoryPetItem : ButtonClickHandler
{
    PetCharacter m_character;

    /// <summary>
    /// Public so InventoryPetDialog can match cells by pet id; both are set by SetPetCharacter.
    /// </summary>
    public PetInfo m_info { get; set; }

    public PetData m_data { get; set; }



    public GameObject m_button;

    public UISprite m_background;

    public UISprite m_icon;

    public UISprite m_gradeSprite;

    // Use this for initialization
    void Start()
    {

        RegisterButtonClickFuntion(m_button, OnClickButton);

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClickButton()
    {
        GameObject obj = PanelManager.Instance.GetGameObjectInHierachy("PetMixDialog");
        if (obj.activeInHierarchy)
        {
            obj.GetComponent<PetMixDialog>().SetMixBox(m_data.m_pet);
            PanelManager.Instance.GetGameObjectInHierachy("InventoryPetDialog").GetComponent<InventoryPetDialog>().OnClickCloseButton();
        }
        else
        {
            PanelManager.Instance.ShowDialog("PetInfoDialog").GetComponent<PetInfoDialog>().SetCharacter(m_data.m_pet);
        }
    }

    /// <summary>
    /// No same-id check, so every call redraws the cell.
    /// </summary>
    public void SetPetCharacter(short id)
    {
        m_character = PetCharacterManager.Instance.GetCharacter(id);
        m_info = m_character.m_petInfo;
        m_data = m_info.m_petData;
        m_gradeSprite.spriteName = string.Format("grade_{0}", m_data.m_grade);
        // The atlas is taken from PetDialog per character before the sprite name is set.
        m_icon.atlas = PetDialog.Instance.GetAtlas(m_character);
        // Pet 12 gives the sprite "Pet12_0".
        m_icon.spriteName = string.Format("Pet{0}_0", m_data.m_pet);
        m_icon.MakePixelPerfect();

        if (m_info.m_activate)
        {
            m_icon.color = new Color(1, 1, 1, 1);
            m_background.spriteName = string.Format("pet_album_button{0}", m_data.m_grade);
        }
        else
        {
            m_background.spriteName = "pet_album_button_deactivation";
            // Inactive pets are drawn at 0.2 alpha on the deactivated background.
            m_icon.color = new Color(1, 1, 1, 0.2f);
        }
    }
}
