/*
 * Lists the jewelry slots a chosen jewel can be equipped into. SetJewelry gives each slot view its
 * index, the jewel now in that slot, and the chosen jewel's id.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipJewerlyDialog : ButtonClickHandler {
	public GameObject m_closeButton;
	public List<EquipJewerlySlot> m_slotLIst;

	Jewelry m_equipJewelry;
	// Use this for initialization
	void Start () {
		RegisterButtonClickFuntion (m_closeButton, OnClickCloseButton);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void SetJewelry(Jewelry jewelry)
	{
		m_equipJewelry = jewelry;

		// m_jewelrySlot must have at least as many entries as m_slotLIst.
		for (int i=0; i<m_slotLIst.Count; i++) {
			m_slotLIst[i].SetJewelry(i,JewelryManager.Instance.m_slot.m_jewelrySlot[i], m_equipJewelry.m_jewelryInfo.m_jewelryData.m_jewelry);
		}
	}
	
	public void OnClickCloseButton()
	{
		GetComponent<UIEffectPop>().OnCloseDialog();
	}
}
