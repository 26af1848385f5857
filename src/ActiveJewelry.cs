/*
 * Holds one jewelry icon per slot; once filled, SetJewelry returns false so a caller can try
 * another slot.
 */
using UnityEngine;

public class ActiveJewelry : MonoBehaviour 
{
	public UISprite m_icon;

	Jewelry m_jewelry;
	Jewelry m_currentJewelry;

	void Start () 
	{
	}

	void Update () 
	{
	}
	
	public bool SetJewelry(Jewelry jewelry)
	{	
		if(m_jewelry != null)
		{
			return false;
		}

		m_jewelry = jewelry;
		DrawJewelry(m_jewelry);
		return true;
	}
	
	void DrawJewelry(Jewelry jewelry)
	{
		m_currentJewelry = jewelry;
		if(m_currentJewelry != null)
		{
			m_icon.enabled = true;
			// The type number is padded to two digits, so type 3 gives a_S_Jew03.
			m_icon.spriteName = string.Format("a_S_Jew{0:00}",(short)m_currentJewelry.m_jewelryType);
			m_icon.MakePixelPerfect();
		}
		else
		{
			m_icon.enabled = false;
		}
	}
}
