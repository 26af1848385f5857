using UnityEngine;
using System.Collections.Generic;

public class BottomPanel : MonoBehaviour 
{
#if UNITY_EDITOR
	public List< ActiveBoost > m_activeBoostList;
	public List< ActiveJewelry > m_jewelryList;
#else
	[HideInInspector]
	public List< ActiveBoost > m_activeBoostList;
	[HideInInspector]
	public List< ActiveJewelry > m_jewelryList;
#endif

	void Start () 
	{
	}

	void Update () 
	{
	}
	
	public void AddBoost( Boost boost )
	{
		foreach(ActiveBoost activeBoost in m_activeBoostList)
		{
			if(activeBoost.SetBoost(boost))
			{
				return;
			}
		}

		foreach(ActiveBoost activeBoost in m_activeBoostList)
		{
			if(activeBoost.animation.isPlaying == false)
			{
				activeBoost.animation.Play();
			}
		}

		foreach(ActiveBoost activeBoost in m_activeBoostList)
		{
			if(activeBoost.AddBoost(boost))
			{
				return;
			}
		}

		Debug.Log("이상한데? 넣을곳이없어!");
	}

	public void AddJewelry( Jewelry jewelry )
	{
		foreach(ActiveJewelry activeJewelry in m_jewelryList)
		{
			if(activeJewelry.SetJewelry(jewelry))
			{
				return;
			}
		}
	}
}
