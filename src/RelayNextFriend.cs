/*
 * While the object is enabled and the network client is active, it keeps targeting the friend
 * whose weekly score is the lowest one still above the player's. When that gap drops under
 * 1,000,000, it shows the friend bar and updates the gap every 0.2 seconds until the player
 * passes. It then shows a stamp and closes the bar. The loop ends when no friend is ahead.
 */
using UnityEngine;
using System.Collections;

public class RelayNextFriend : MonoBehaviour 
{
	public DownloadImg m_faceSprite;
	public PointLabel m_distanceLabel;
	
	public UILabel m_nameLabel;

	public GameObject m_stemp;

	void Start () 
	{
		
	}

	void OnEnable()
	{
		if(ApplicationManager.Instance.m_gameNetClient.IsActive() == false)
			return;

		StartCoroutine(FindFrined());
	}

	IEnumerator FindFrined()
	{
		bool isFinish = false;
		bool isFindSkip = false;

		Server.FriendInfo info = null;

		do
		{
			if(isFindSkip == false)
			{
				info = FindNextFriend();
			}

			if(info != null)
			{
				float dis = info.m_weekGamePoint - GameManager.Instance.m_gameScore.m_value;
				// A gap of 1,000,000 or more keeps the same friend and rechecks every 0.5 seconds
				// without searching again.
				if(dis/1000000.0f < 1.0f)
				{
					isFindSkip = false;

					animation.Play("InGameFriendBar");
					m_faceSprite.SetUrl(info.m_pictureURL);
					m_nameLabel.text = info.m_nickname;
					
					// The label shows the gap from the previous tick; the loop exits once the gap
					// is zero or less.
					do
					{
						m_distanceLabel.OnChangeValue((long)dis);
						dis = info.m_weekGamePoint - GameManager.Instance.m_gameScore.m_value;
						yield return new WaitForSeconds(0.2f);
					}while(dis > 0.0f);
					m_distanceLabel.OnForceValue((long)dis);
					m_distanceLabel.SetText(LocalizationManager.Instance.GetText("역전성공!"));
					yield return null;

					m_stemp.SetActive(true);

					yield return new WaitForSeconds(1.0f);
					animation.Play("InGameFriendBarOff");

					yield return new WaitForSeconds(1.0f);
					m_stemp.SetActive(false);
				}
				else
				{
					isFindSkip = true;
				}
			}
			else
			{
				isFinish = true;
			}

			yield return new WaitForSeconds(0.5f);

		}while(isFinish == false);
	}

	Server.FriendInfo FindNextFriend()
	{
		Server.FriendInfo currentFriend = null;

		// On a tie the first friend in list order stays, because only a strictly lower score
		// replaces the pick.
		foreach(Server.FriendInfo friend in ApplicationManager.Instance.m_gameNetClient.m_friends.m_friendList)
		{
			if(friend.m_weekGamePoint > GameManager.Instance.m_gameScore.m_value)
			{
				if(currentFriend == null)
				{
					currentFriend = friend;
				}
				else if(friend.m_weekGamePoint < currentFriend.m_weekGamePoint)
				{
					currentFriend = friend;
				}
			}
		}	

		return currentFriend;
	}

	void Update () 
	{
	}
}
