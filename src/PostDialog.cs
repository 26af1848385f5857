/*
 * Dialog whose exit button closes it through the UIEffectPop component on the same object.
 */
using UnityEngine;

public class PostDialog : ButtonClickHandler 
{
  	public GameObject m_exitButton = null;

	void Start () 
    {
  	    RegisterButtonClickFuntion(m_exitButton, OnClickExitButton);
	}
	
	void Update () 
    {
		
	}
	
	void OnClickExitButton()
	{
        GetComponent<UIEffectPop>().OnCloseDialog();
	}
}
