/*
 * Shows one slot in the equip dialog. SetJewelry works out from the occupant id and the slot index
 * whether the slot is filled, open or locked, and sets the icon, card and bottom button to match.
 * A click either requests equipping the chosen jewel here or buying a slot, then closes the
 * dialog.
 */
using UnityEngine;

public class EquipJewerlySlot : ButtonClickHandler {
	int m_slotIndex;
	
	short m_jewelryId;
	short m_changeJewelryID;
	public UISprite m_icon;
	public UISprite m_back;

	public EquipJewerlyBottomButton m_bottomButton;

	public GameObject m_button;
	// Use this for initialization
	void Start () {
		RegisterButtonClickFuntion (m_button, OnClickButton);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetJewelry(int slotIndex, short jewelryID, short changeJewelryID)
	{
		m_slotIndex = slotIndex;

		m_jewelryId = jewelryID;
		m_changeJewelryID = changeJewelryID;

		// An id of -1 is treated as an empty slot.
		if (m_jewelryId == -1) {
			// With m_slotCount 4, empty slot 3 shows locked with a buy button, while empty slots 0
			// to 2 show open.
			if( m_slotIndex >= JewelryManager.Instance.m_slot.m_slotCount - 1 )
			{
				m_icon.spriteName = "jewelry_lock";
				m_back.spriteName = "jewelry_card_space2";
				m_bottomButton.SetType(EquipJewerlyBottomButton.ButtonType.Cash);
			}
			else
			{
				m_icon.gameObject.SetActive(false);
				m_back.spriteName = "jewelry_card_space";
				m_bottomButton.SetType(EquipJewerlyBottomButton.ButtonType.None);
			}
		}
		else {
			m_icon.gameObject.SetActive(true);
			// Ids are formatted to two digits, so id 5 gives Jew05.
			m_icon.spriteName = string.Format("Jew{0:00}", m_jewelryId);
			m_icon.MakePixelPerfect();
			m_back.spriteName = "jewelry_card_space";
			m_bottomButton.SetType(EquipJewerlyBottomButton.ButtonType.None);
		}

	}

	void OnClickButton()
	{		
		switch (m_bottomButton.m_currentType) {
		case EquipJewerlyBottomButton.ButtonType.None:
			JewelryManager.Instance.RequestJewelrySlotEquip((byte)m_slotIndex, m_changeJewelryID);
			break;
		case EquipJewerlyBottomButton.ButtonType.Cash:
			JewelryManager.Instance.RequestJewelrySlotBuy(m_changeJewelryID);
			break;
		}

		GameObject m_popup = PanelManager.Instance.GetGameObjectInHierachy("EquipJewerlyDialog");
		if(m_popup != null)		m_popup.GetComponent<EquipJewerlyDialog>().OnClickCloseButton();

	}
}
