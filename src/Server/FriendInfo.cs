/*
 * Holds one friend entry on top of UserInfo, adding heart timing, a cash-received flag, a
 * relationship type and a change flag that is set when the heart time is reset. Init clears these
 * to defaults, SetInfo fills everything under the inherited lock, and heart timing runs on
 * ServerData.GetTime. WriteToPacket and ReadFromPacket handle the base fields followed by the last
 * heart time, the cash flag and the type as one byte, and both sides must keep that order.
 */
using System;
using VallaDor;

namespace Server
{
	// =================================================================================
	// 친구정보를 가지는 클래스
	// =================================================================================
	public class FriendInfo : UserInfo
	{
		#region 퍼블릭 변수
		public	enum	FriendType
		{
			Normal = 0,
			Virtual = 1,
			Recommand = 2,
			Requesting = 3,
		}
		
		public DateTime m_lastHeartDateTime { get; protected set; }	// PosibleGiveHeart()와 상의할 것.
		public bool m_receiveCash { get; protected set; }
		public DateTime m_lastUseDateTime { get; protected set; }	// 최근 접속일
		//------------------------------------------------------------
		public FriendType	m_friendType { get; set; }
		//------------------------------------------------------------
		public bool	m_changeProperty { get; protected set; }
		#endregion
		#region 퍼블릭 메서드
		public FriendInfo()
		{
		}
		
		public FriendInfo(string name, int point, string url)
		{
			m_nickname = name;
			m_weekGamePoint = point;
			m_pictureURL = url;
		}
		public override void Init()
		{
			base.Init();
			m_receiveCash = false;
			// DateTime.MinValue makes the six-hour check in PossibleGiveHeart pass at once for a
			// fresh entry.
			m_lastHeartDateTime = DateTime.MinValue;
			m_friendType = FriendType.Normal;
			m_changeProperty = false;
		}
		public void SetInfo(Guid guid, string id, string nickname, int level, int weekGamePoint, int bestGamePoint, int totalRank, string pictureURL, 
			DateTime lastHeartDateTime, DateTime lastUseDateTime, short lastPlayCharType, string lastPlayCharName, short lastPlayPetType, int lastWeekGamePoint, FriendType friendType)
		{
			lock (m_asyncObject)
			{
				this.m_guid = guid;
				this.m_id = id;
				this.m_nickname = nickname;
				this.m_level = level;
				this.m_weekGamePoint= weekGamePoint;
				this.m_bestGamePoint = bestGamePoint;
				this.m_totalRank = totalRank;
				this.m_pictureURL = pictureURL;
				this.m_lastHeartDateTime = lastHeartDateTime;
				this.m_lastUseDateTime = lastUseDateTime;
				this.m_lastPlayCharType = lastPlayCharType;
				this.m_lastPlayCharName = lastPlayCharName;
				this.m_lastPlayPetType = lastPlayPetType;
				this.m_lastWeekGamePoint = lastWeekGamePoint;
				this.m_friendType = friendType;
			}
		}

		public bool PossibleGiveHeart()
		{
			// With a last heart at 10:00 server time, a call at 15:30 gives 5.5 hours and returns
			// false, while 16:00 gives 6 and returns true.
			if ((ServerData.GetTime() - m_lastHeartDateTime).TotalHours < 6d)
			{
				return false;
			}
			return true;
		}

		public void ResetLastHeartDateTime()
		{
			lock (m_asyncObject)
			{
				m_lastHeartDateTime = ServerData.GetTime();
				// Marks the entry as changed; among these methods only Init clears this flag
				// again.
				m_changeProperty = true;
			}
		}
		
		public void SetReceiveCash(bool value)
		{
			lock (m_asyncObject)
			{
				m_receiveCash = value;
			}
		}
		
		public override void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				base.WriteToPacket(packet);
				packet.Write(m_lastHeartDateTime);
				packet.Write(m_receiveCash);
				// The type travels as one byte and ReadFromPacket casts it back to FriendType, so
				// both sides must keep that width.
				packet.Write((byte)m_friendType);
			}
		}
		
		public override void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				base.ReadFromPacket(packet);
				m_lastHeartDateTime = packet.ReadDateTime();
				m_receiveCash = packet.ReadBoolean();
				m_friendType = (FriendType)packet.ReadByte();
			}
		}
		#endregion
	}
}
