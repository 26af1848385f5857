/*
 * Records which user UIDs a user has invited, plus an invite counter and four reward-tier flags.
 * The static tables are indexed in parallel by tier: the invite counts 5, 15, 30 and 50, the
 * presents and the message ids. The list methods share one lock. Only the UID list goes into and
 * comes out of packets, so the counter and the tier flags are not carried.
 */
using System;
using System.Collections.Generic;

namespace Server
{
	public class InviteEventData : VallaDor.IPacketSerialize
	{
		public const int InviteRewardCount = 4;
		
		public LinkedList<string> m_inviteList { get; protected set; }
		
		public int m_inviteCount;
		
		public bool[] m_inviteRewarded = new bool[InviteRewardCount];

		public static int[] m_inviteRewardCount = new int[InviteRewardCount]
		{
			5, 15, 30, 50
		};
		
		public static PresentInfo[] m_inviteReward = new PresentInfo[InviteRewardCount]
		{
			new PresentInfo(PresentInfo.Type.Coin, 0, 2000),
			new PresentInfo(PresentInfo.Type.Coin, 0, 10000),
			new PresentInfo(PresentInfo.Type.Cash, 0, 20),
			new PresentInfo(PresentInfo.Type.Character, (int)Character.Character04, 0)
		};
		
		public static int[] m_inviteRewardMessage = new int[InviteRewardCount]
		{
			3, 4, 5, 6
		};
		
		protected object m_asyncObject;
		
		public InviteEventData()
		{
			m_asyncObject = new object();
			
			m_inviteList = new LinkedList<string>();
		}
	
		public void Init()
		{
			lock(m_asyncObject)
			{
				m_inviteList.Clear();
				m_inviteCount = 0;
				Array.Clear(m_inviteRewarded, 0, m_inviteRewarded.Length);
			}
		}
		
		public bool IsExist(string inviteUserUID)
		{
			lock(m_asyncObject)
			{
				foreach(string invite in m_inviteList)
				{
					// This is plain string equality, so UIDs that differ only in case count as
					// different.
					if(invite == inviteUserUID)
						return true;
				}
			}

			return false;
		}
	
		public int GetCount()
		{
			lock(m_asyncObject)
			{
				return m_inviteList.Count;
			}
		}

		public bool Insert(Guid userGuid, string inviteUserUID)
		{
			lock(m_asyncObject)
			{
				// The lock is re-entrant, so IsExist can take it again here. The check and the
				// append happen under a single hold, so Insert never adds the same UID twice.
				if(IsExist(inviteUserUID))
					return false;

				m_inviteList.AddLast(inviteUserUID);
			}
			
			return true;
		}
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(m_asyncObject)
			{
				packet.Write(m_inviteList.Count);
				foreach(var info in m_inviteList)
				{
					packet.Write(info);
				}
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
				m_inviteList.Clear();
				
				int count = packet.ReadInt32();
				
				for(int i = 0; i < count; ++i)
				{
					m_inviteList.AddLast(packet.ReadString());
				}
			}
		}
	}
}
