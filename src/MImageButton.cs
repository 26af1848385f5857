/*
 * Keeps the latest OnPress state so callers can poll m_isPressed.
 */
using UnityEngine;

public class MImageButton : MonoBehaviour 
{
	public bool m_isPressed
	{
		get;
		set;
	}

	void Start () 
	{
	}

	void Update () 
	{
	}
	
	void OnPress(bool pressed)
	{
		m_isPressed = pressed;
	}
}
