/*
 * Keeps user-posted board messages in a linked list, oldest at the front, together with a
 * registration cost. RegisterDisplayInfo appends a new entry under the lock. RefreshList trims the
 * front of the list, at most once per refresh delay. WriteToPacket sends the cost and no more than
 * m_onceSendDisplayInfoCount entries from the front, and ReadFromPacket rebuilds the list in the
 * order received.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Server
{
	public class DisplayBoard : VallaDor.IPacketSerialize
	{
		public LinkedList<DisplayInfo> m_displayInfoList { get; protected set; }
		
		protected object m_asyncObject;
		public const int m_onceSendDisplayInfoCount = 6;
		
		public int m_registerCost = 500;
		
		public long m_lastRefreshTick;
		
		const long m_refreshTimeDelay = 600000000L;	//1분 
		
		public DisplayBoard()
		{
			m_asyncObject = new object();
			
			m_displayInfoList = new LinkedList<DisplayInfo>();
		}
		
		public void Init()
		{
			m_displayInfoList.Clear();
		}
		
		public void RegisterDisplayInfo(UserInfo userInfo, string message)
		{
			DisplayInfo displayInfo = new DisplayInfo();

			// Messages are cut to their first 30 UTF-16 characters.
			if(message.Length > 30)
			{
				message = message.Substring(0, 30);
			}
			
			displayInfo.SetInfo(0, userInfo.m_guid, userInfo.m_nickname, message);
			
			lock(m_asyncObject)
			{
				m_displayInfoList.AddLast(displayInfo);
			}
		}
		
		public void RefreshList ()
		{	
			long currentTick = System.DateTime.Now.Ticks;
			
			// The delay is counted in DateTime ticks of 100 ns each. m_lastRefreshTick starts at
			// 0, so the first call always passes this check, and the check and the update below
			// both run outside the lock.
			if( currentTick < m_lastRefreshTick + m_refreshTimeDelay )
				return;
			
			m_lastRefreshTick = currentTick;
			
			int removeCount = 0;
			lock(m_asyncObject)
			{
				// Each call removes at most six entries and stops once six remain: with 15
				// entries, one call leaves 9 and the next leaves 6.
				while(m_displayInfoList.Count > 6)
				{
					m_displayInfoList.RemoveFirst();
					
					removeCount++;
					
					if(removeCount >= m_onceSendDisplayInfoCount)
						break;
				}
			}
		}
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(m_asyncObject)
			{
				packet.Write(m_registerCost);
				
				// The count byte is the smaller of the list size and six, which matches how many
				// entries the loop below writes.
				if(m_displayInfoList.Count >= m_onceSendDisplayInfoCount)
				{
					packet.Write((byte)m_onceSendDisplayInfoCount);
				}
				else
				{
					packet.Write((byte)m_displayInfoList.Count);
				}
				
				int sentDisplayCount = 0;
					
				//보낼 때 최대 6개만 보냄
				foreach(var info in m_displayInfoList)
				{
					packet.Write(info);
					
					sentDisplayCount++;
					
					if(sentDisplayCount >= m_onceSendDisplayInfoCount)
						break;
				}
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
				m_displayInfoList.Clear();
				
				m_registerCost = packet.ReadInt32();
				
				byte count = packet.ReadByte();

				for(int i=0; i<count; ++i)
				{
					DisplayInfo displayInfo = new DisplayInfo();

					packet.Read(displayInfo);
					
					m_displayInfoList.AddLast(displayInfo);//광고 순서, 최신 광고 밑으로
				}
			}
		}
	}
}
