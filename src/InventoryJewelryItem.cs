/*
 * One cell in the jewelry list. SetJewelryInfo fills the grade, icon and background from the
 * jewelry's info and data, and dims jewels that are not activated. A click sends the jewelry to
 * the mix dialog and closes the inventory when that dialog is active, or opens the info dialog
 * otherwise.
 */
using Server;
using UnityEngine;

public class InventoryJewelryItem : ButtonClickHandler
{
    Jewelry m_jewelry;
    JewelryInfo m_info;
    JewelryData m_data;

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
        GameObject obj = PanelManager.Instance.GetGameObjectInHierachy("JewerlyMixDialog");
        // An active mix dialog means the inventory was opened to pick a mix ingredient.
        if (obj.activeInHierarchy)
        {
            obj.GetComponent<JewerlyMixDialog>().SetMixBox(m_data.m_jewelry);
            PanelManager.Instance.GetGameObjectInHierachy("InventoryJewerlyDialog").GetComponent<InventoryJewerlyDialog>().OnClickCloseButton();
        }
        else
        {
            PanelManager.Instance.ShowDialog("JewerlyInfoDialog").GetComponent<JewerlyInfoDialog>().SetCharacter(m_data.m_jewelry);
        }
    }

    public void SetJewelryInfo(Jewelry jewelry)
    {
        // Reference check: setting the same object again does not redraw it, so its changed state
        // appears only after a different jewelry is set.
        if (m_jewelry == jewelry)
        {
            return;
        }
        m_jewelry = jewelry;
        m_info = m_jewelry.m_jewelryInfo;
        m_data = m_info.m_jewelryData;

        m_gradeSprite.spriteName = string.Format("grade_{0}", m_data.m_grade);

        // Two-digit padding, so jewelry 7 becomes "Jew07".
        m_icon.spriteName = string.Format("Jew{0:00}", m_data.m_jewelry);
        m_icon.MakePixelPerfect();

        if (m_info.m_activate)
        {
            m_icon.color = new Color(1, 1, 1, 1);
            m_background.spriteName = string.Format("pet_album_button{0}", m_data.m_grade);
        }
        else
        {
            m_background.spriteName = "pet_album_button_deactivation";
            // Inactive jewels keep their icon at 0.2 alpha on the deactivated background.
            m_icon.color = new Color(1, 1, 1, 0.2f);
        }
    }
}
