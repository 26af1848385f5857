/*
 * Holds the loaded event rewards and event definitions in two lists. Lookups scan each list in
 * order and return the first entry whose index matches, or null. The packet carries an Int32
 * reward count and the rewards, then an Int32 event count and the events. ReadFromPacket clears
 * and refills each list in that order.
 */
using System;
using System.Collections.Generic;

namespace Server
{
	public class EventDatas : VallaDor.IPacketSerialize
	{
		List<EventData> m_eventData = new List<EventData>();	//이벤트 데이터
		List<EventReward> m_eventReward = new List<EventReward>();	//이벤트 보상데이터
		
		public EventDatas()
		{
		}
		
		public List<EventData> EventData
		{
			get
			{
				return m_eventData;
			}
		}
		
		public EventReward GetEventReward(short rewardIndex)
		{
			// Rewards are addressed by their own RewardIndex, as EventData writes it. An unknown
			// index yields null.
			foreach(EventReward reward in m_eventReward)
			{
				if(reward.RewardIndex == rewardIndex)
					return reward;
			}
			
			return null;
		}
		
		public EventData GetEventData(EventData.Index eventIndex)
		{
			// The enum value is cast to its short index, so both overloads search the same field.
			return GetEventData((short)eventIndex);
		}
	
		public EventData GetEventData(short eventIndex)
		{
			foreach(EventData data in m_eventData)
			{
				if(data.EventIndex == eventIndex)
					return data;
			}
			
			return null;
		}
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			packet.Write(m_eventReward.Count);
			
			foreach(EventReward reward in m_eventReward)
			{
				packet.Write(reward);
			}
			
			packet.Write(m_eventData.Count);
			
			foreach(EventData data in m_eventData)
			{
				packet.Write(data);
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			m_eventReward.Clear();
			
			int numReward = packet.ReadInt32();
			
			for(int i = 0; i < numReward; ++i)
			{
				EventReward data = new EventReward();
				
				packet.Read(data);
				
				m_eventReward.Add(data);
			}
			
			m_eventData.Clear();
			
			int numEvent = packet.ReadInt32();
			
			for(int i = 0; i < numEvent; ++i)
			{
				// Each event finds its reward through ServerData.Instance.m_eventData, not through
				// this instance's list.
				EventData data = new EventData();
				
				packet.Read(data);
				
				m_eventData.Add(data);
			}
		}
	}
}
