/*
 * Scrolls a friend's name and picture left at the player's horizontal speed, and hides the box
 * once its local x passes -90. SetFriend ignores the same friend again; a new friend restarts the
 * box at x 1000.
 */
using UnityEngine;

public class IngameFriendBox : MonoBehaviour 
{
	public UILabel m_nameLabel;
	public DownloadImg m_downloadImg;

	Server.FriendInfo m_info = null;

	void Start () 
	{
	}

	void Update () 
	{
		
	}

	void LateUpdate()
	{
		Vector3 move = new Vector3( -Player.Instance.GetMoveSpeedX() * Time.deltaTime, 0.0f, 0.0f);

		transform.Translate(move);

		if(transform.localPosition.x < -90.0f)
		{
			gameObject.SetActive(false);
		}
	}


	public void SetFriend(Server.FriendInfo info)
	{
		if(m_info == info) return;
		m_info = info;

		m_nameLabel.text = m_info.m_nickname;
		m_downloadImg.SetUrl(m_info.m_pictureURL);

		transform.localPosition = new Vector3(1000.0f, 300.0f, 10.0f);
		gameObject.SetActive(true);
	}
}
