using UnityEngine;

public class FriendPointDialog : ButtonClickHandler {

	public GameObject m_exitButton;

	// Use this for initialization
	void Start () {
		RegisterButtonClickFuntion(m_exitButton,new OnClickFunction(OnClickExitButton));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClickExitButton()
	{
		// The dialog closes through the UIEffectPop component, which must be on the same object.
		GetComponent<UIEffectPop>().OnCloseDialog();
	}
}
