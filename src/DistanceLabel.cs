/*
 * Shows game distance in whole hundreds with an m suffix, so 12345 gives 123m.
 */
using UnityEngine;

public class DistanceLabel : MonoBehaviour 
{
	public UILabel m_label;

	void Start () 
	{
	}

	void Update () 
	{
		m_label.text = (int)GameManager.Instance.m_gameDistance / 100 + "m";
	}
}
