using UnityEngine;

public class InventoryJewerlyDialog : ButtonClickHandler
{
    public GameObject m_closeButton;


    public InventoryJewelryPanel m_inventoryJewelryPanel;


    // Use this for initialization
    void Start()
    {
        RegisterButtonClickFuntion(m_closeButton, OnClickCloseButton);
    }

    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickCloseButton()
    {
        // Closes through UIEffectPop so the close animation runs, and the jewel item calls it
        // after choosing a mix entry.
        GetComponent<UIEffectPop>().OnCloseDialog();
    }
}
