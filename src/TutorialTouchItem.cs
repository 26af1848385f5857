using UnityEngine;

/// <summary>
/// Scrolls with the player's horizontal speed and turns itself off once it passes x = -90.
/// </summary>
public class TutorialTouchItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void LateUpdate()
    {
        // Moves opposite to the player so the item looks fixed in the world while the player
        // advances.
        Vector3 offset = new Vector3(-Player.Instance.GetMoveSpeedX()*Time.deltaTime, 0.0f, 0.0f);
        transform.Translate(offset);

        if (transform.position.x < -90.0f)
        {
            gameObject.SetActive(false);
        }
    }
}
