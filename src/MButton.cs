using UnityEngine;

public class MButton : MonoBehaviour
{
	private UIButton m_uiButton; 

	// Use this for initialization
	public virtual void Awake()
	{
		// Stays null without a UIButton here; overrides of Awake must call base.
		m_uiButton = (UIButton)GetComponent(typeof(UIButton));
	}
	
}
