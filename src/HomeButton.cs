using UnityEngine;

/// <summary>
/// 홈 버튼
/// </summary>
public class HomeButton : MonoBehaviour
{
	// Use this for initialization
	void Start () 
    {
	}

    /// <summary>
    /// NGUI click handler that returns straight to the lobby main panel.
    /// </summary>
    void OnClick()
    {
        PanelManager.Instance.ChangePanel("LobbyMain");
    }
}
