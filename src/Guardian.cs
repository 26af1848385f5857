/*
 * Holds one server FriendInfo record as a guardian and returns it on request.
 */
using UnityEngine;
using Server;

public class Guardian
{

	private FriendInfo m_friendInfo;

	

	public Guardian(FriendInfo fInfo)
	{
		m_friendInfo = fInfo;

	}

	public FriendInfo GetFriendInfo()
	{
		return m_friendInfo;
	}
}
