using UnityEngine;

/// <summary>
/// Turns the button off after one click and shows a request-sent message.
/// </summary>
public class FriendButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        GetComponent<UIImageButton>().enabled = false;
        PopupDialogManager.Instance.AddMessege(new PopupDialogMessege("성공", "친구요청을 보냈습니다."));
    }
}
