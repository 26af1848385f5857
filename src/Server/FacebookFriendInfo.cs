/*
 * Holds one Facebook friend's profile on top of the shared UserInfo fields, adding the time a
 * heart was last given and a last-use time. SetInfo fills the fields under the inherited lock.
 * PossibleGiveHeart allows a heart once six hours have passed on the local clock, and
 * ResetLastHeartDateTime restarts that wait. Packets carry the base fields first and then the last
 * heart time, so WriteToPacket and ReadFromPacket must keep that order.
 */
using System;
using VallaDor;

namespace Server
{
	// =================================================================================
	// 페이스북 친구정보를 가지는 클래스
	// =================================================================================
	public class FacebookFriendInfo : UserInfo
	{
		#region 퍼블릭 변수
		public DateTime m_lastHeartDateTime { get; protected set; }	// PosibleGiveHeart()와 상의할 것.
		public DateTime m_lastUseDateTime { get; protected set; }	// 최근 접속일

		#endregion

		#region 퍼블릭 메서드
		public FacebookFriendInfo(string name, string facebookUID)
		{
			m_nickname = name;
		}
		public override void Init()
		{
			base.Init();
		}
		public void SetInfo(Guid guid, string id, string nickname, int level, int weekGamePoint, int bestGamePoint, string pictureURL, 
			DateTime lastHeartDateTime, DateTime lastUseDateTime, short lastPlayCharType, string facebookUID)
		{
			lock (m_asyncObject)
			{
				this.m_guid = guid;
				this.m_id = id;
				this.m_nickname = nickname;
				this.m_level = level;
				this.m_weekGamePoint= weekGamePoint;
				this.m_bestGamePoint = bestGamePoint;
				this.m_pictureURL = pictureURL;
				this.m_lastHeartDateTime = lastHeartDateTime;
				this.m_lastUseDateTime = lastUseDateTime;
				this.m_lastPlayCharType = lastPlayCharType;
			}
		}
		// 하트를 줄 수 있는지
		public bool PossibleGiveHeart()
		{
			// Elapsed time is measured against DateTime.Now, so with a last heart at 09:00 a call
			// at 14:59 returns false and one at 15:00 returns true.
			if ((DateTime.Now - m_lastHeartDateTime).TotalHours < 6d)
			{
				return false;
			}
			return true;
		}
		public void ResetLastHeartDateTime()
		{
			lock (m_asyncObject)
			{
				m_lastHeartDateTime = DateTime.Now;
			}
		}

		public override void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				base.WriteToPacket(packet);
				packet.Write(m_lastHeartDateTime);
			}
		}
		
		public override void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				base.ReadFromPacket(packet);
				m_lastHeartDateTime = packet.ReadDateTime();
			}
		}
		
		#endregion
	}
}
