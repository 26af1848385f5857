using UnityEngine;

/// <summary>
/// Turns the button off after one click so it cannot be pressed again.
/// </summary>
public class CharmButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        GetComponent<UIImageButton>().enabled = false;
    }
}
