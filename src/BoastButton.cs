using UnityEngine;

/// <summary>
/// Click handler with no action yet.
/// </summary>
public class BoastButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnClick()
    {
    }
}
