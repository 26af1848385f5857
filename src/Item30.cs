/*
 * SetOn shows m_on; SetOff shows m_off with a localized message formatted with the given day
 * count.
 */
using UnityEngine;

public class Item30 :  MonoBehaviour
{	
	public GameObject m_on;
	public GameObject m_off;
	
	public UILabel m_offLabel;
	void Start() 
	{
	}
	
	void Update() 
	{
	}


	public void SetOn()
	{
		m_on.SetActive(true);
		m_off.SetActive(false);
	}
	public void SetOff(int value)
	{
		m_on.SetActive(false);
		m_off.SetActive(true);
		m_offLabel.text = string.Format( LocalizationManager.Instance.GetText("구매완료!\n\n{0}일 후에 재구입 가능합니다."), value );
	}
}
