/*
 * Keeps one EventInfo per event, built at construction from ServerData.Instance.m_eventData, so
 * that list must be loaded first. Lookups scan the list in order by event index. ReadFromPacket
 * replaces the list with entries read from the packet, and each entry links to its EventData by
 * index.
 */
using System;
using System.Collections.Generic;

namespace Server
{
	public class EventInfos : VallaDor.IPacketSerialize
	{
		private List<EventInfo> m_eventInfo		= new List<EventInfo>();

		public EventInfos()
		{
			List<EventData> eventDataList = ServerData.Instance.m_eventData.EventData;
			
			foreach(EventData data in eventDataList)
			{
				m_eventInfo.Add(new EventInfo(data));
			}
		}
		
		public void Init()
		{
			foreach(EventInfo info in m_eventInfo)
			{
				// Init clears each entry's dates and changed flag but keeps its EventData link.
				info.Init();
			}
		}
		
		public EventInfo GetEventInfo(EventData.Index eventIndex)
		{
			return GetEventInfo((short)eventIndex);
		}
		
		public EventInfo GetEventInfo(short eventIndex)
		{
			foreach(EventInfo info in m_eventInfo)
			{
				if(info.EventIndex == eventIndex)
					return info;
			}
			
			return null;
		}
		
		public bool IsEventPerformable(EventData.Index eventIndex)
		{
			return IsEventPerformable((short)eventIndex);
		}
		
		public bool IsEventPerformable(short eventIndex)
		{
			EventInfo eventInfo = GetEventInfo(eventIndex);
			
			if(eventInfo != null)
				return eventInfo.IsEventPerformable;
			
			// An index with no EventInfo counts as performable, so only known events can be
			// refused.
			return true;
		}
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			packet.Write(m_eventInfo.Count);
			
			foreach(EventInfo info in m_eventInfo)
			{
				packet.Write(info);
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			m_eventInfo.Clear();
			
			int numEvent = packet.ReadInt32();
			
			for(int i = 0; i < numEvent; ++i)
			{
				// The entry is created without EventData, and its ReadFromPacket links it.
				EventInfo info = new EventInfo();
				
				packet.Read(info);
				
				m_eventInfo.Add(info);
			}
		}
	}
}
