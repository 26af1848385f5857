using UnityEngine;

/// <summary>
/// Closes its own box through LobbyMain when the close button is clicked.
/// </summary>
public class OptionBox : ButtonClickHandler
{
    public GameObject m_closeButton;

	// Use this for initialization
	void Start () 
    {
        RegisterButtonClickFuntion(m_closeButton, OnClickClose);
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnClickClose()
    {
        // Passes its own GameObject so LobbyMain knows which box to close.
        LobbyMain.Instance.OnCloseBox(gameObject);
    }
}
