/*
 * Pet inventory dialog: it closes through UIEffectPop, exposes the last constructed instance
 * statically, and finds the list cell showing a given pet.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryPetDialog : ButtonClickHandler
{
    public GameObject m_closeButton;

    public InventoryPetPanel m_inventoryPetPanel;

    private static InventoryPetDialog m_instance = null;
    /// <summary>
    /// Whichever object runs this constructor last becomes Instance.
    /// </summary>
    public InventoryPetDialog()
    {
        m_instance = this;
    }

    public static InventoryPetDialog Instance
    {
        get { return m_instance; }
    }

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
        GetComponent<UIEffectPop>().OnCloseDialog();
    }


    /// <summary>
    /// Linear search over the drag list cells that returns the first cell whose pet id matches, or
    /// null when none does.
    /// </summary>
    public InventoryPetItem GetInventoryPetItem(short petID)
    {
        foreach (UIListItem item in m_inventoryPetPanel.DragPanel.List)
        {
            if (item.Target.GetComponent<InventoryPetItem>().m_data.m_pet == petID)
            {
                return item.Target.GetComponent<InventoryPetItem>();
            }
        }

        return null;
    }

}
