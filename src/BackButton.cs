using UnityEngine;

/// <summary>
/// 뒤로가기 버튼
/// </summary>
public class BackButton : MonoBehaviour
{
	// Use this for initialization
	void Start () 
    {
	}

    /// <summary>
    /// NGUI click handler that goes back one panel.
    /// </summary>
    void OnClick()
    {
        PanelManager.Instance.backPanel();
    }
}
