using UnityEngine;

public class TreasureButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnClick()
    {
        // Expects a Gamble component on the direct parent.
        transform.parent.GetComponent<Gamble>().OnOpenTreasure(gameObject);
    }

    public void OnOpenedTreasureBox()
    {
        gameObject.SetActive(false);
    }
}
