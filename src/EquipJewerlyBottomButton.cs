/*
 * Gives a slot's bottom button one of two looks. None shows a green button with the plain content.
 * Cash shows an orange button with the gem and the slot-expansion cost from the jewelry slot data.
 */
using UnityEngine;

public class EquipJewerlyBottomButton : MonoBehaviour {
	public enum ButtonType{None, Cash};
	public UISprite m_back;
	public PointLabel m_costLabel;

	public GameObject m_none;
	public GameObject m_gem;

	public ButtonType m_currentType{get;private set;}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetType(ButtonType type)
	{
		// EquipJewerlySlot reads m_currentType on click to choose between equipping and buying.
		m_currentType = type;
		switch (type) {
		case ButtonType.None:
			m_back.spriteName = "character_green_button";

			m_none.SetActive(true);
			m_gem.SetActive(false);
			break;
		case ButtonType.Cash:
			m_back.spriteName = "character_orange_button";

			m_none.SetActive(false);
			m_gem.SetActive(true);
			m_costLabel.OnChangeValue(ApplicationManager.Instance.m_gameNetClient.m_jewelrys.m_jewelrySlot.GetIncreaseSlotCost());
			break;
		}
	}
}
