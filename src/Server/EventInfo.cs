/*
 * Tracks one user's progress on one event: the linked EventData, the date the reward was last
 * taken and the time the user's event clock started. IsEventPerformable first checks the event's
 * enable flag and period. It then applies the event's perform type to the time elapsed since that
 * start. The constructor that takes EventData links it directly, while the packet path links it by
 * looking up the index.
 */
using System;

namespace Server
{
	public class EventInfo : VallaDor.IPacketSerialize
	{
		private bool m_eventChanged;
		private short				m_eventIndex;
		private EventData			m_eventData;
		private DateTime			m_eventCompleteDate;	//일간 이벤트 보상을 받은 날짜
		private DateTime 			m_eventUserRegister;	//이벤트 시작시간을 등록할 유저정보
		
		public EventInfo()
		{
			Init();
		}
		
		public EventInfo(EventData eventData)
		{
			Init();
			
			m_eventData = eventData;
		}
		
		public short EventIndex
		{
			get
			{
				return m_eventData != null ? m_eventData.EventIndex : m_eventIndex;
			}
		}
		
		public bool IsEventChanged
		{
			get
			{
				return m_eventChanged;
			}
		}
		
		public DateTime EventCompleteDate
		{
			get
			{
				return m_eventCompleteDate;
			}
		}
		
		public bool IsEventPerformable
		{
			get
			{
				// 이벤트가 OFF
				if(m_eventData == null || !m_eventData.IsEventEnable)
					return false;
				
				DateTime curDate = ServerData.GetTime();
				
				// 이벤트 기간이 아님
				if(curDate < m_eventData.EventBegin || curDate > m_eventData.EventEnd)
					return false;
				
				// If the register time is still DateTime.MinValue, the elapsed time is very large,
				// so the duration test fails and the result depends on EventLastPeriod.
				TimeSpan userPlayTime = curDate - m_eventUserRegister;
				
				switch(m_eventData.EventPerformType)
				{
				// Example with a duration of 10 minutes and a last period of 60: after 5 minutes
				// the result is true, after 30 minutes it is IsEventOn, and after 90 minutes it is
				// false.
				case EventData.PerformType.NoLimit:
					if(userPlayTime < m_eventData.EventDuration)
						return true;

					if(userPlayTime > m_eventData.EventLastPeriod)
						return false;
					
					return m_eventData.IsEventOn;
	
				case EventData.PerformType.OnceADay:
					if(m_eventCompleteDate.Date == ServerData.GetTime().Date)
						return false;

					if(userPlayTime < m_eventData.EventDuration)
						return true;
					
					if(userPlayTime > m_eventData.EventLastPeriod)
						return false;
					
					return m_eventData.IsEventOn;
	
				case EventData.PerformType.Once:
					// A completion date within the event's begin and end, both inclusive, means
					// the single reward was already taken.
					if(m_eventCompleteDate >= m_eventData.EventBegin && m_eventCompleteDate <= m_eventData.EventEnd)
						return false;
					
					if(userPlayTime < m_eventData.EventDuration)
						return true;
					
					if(userPlayTime > m_eventData.EventLastPeriod)
						return false;
					
					return m_eventData.IsEventOn;
				
				default:
					return false;
				}
			}
		}
		
		public void Init()
		{
			m_eventChanged = false;
			m_eventCompleteDate = DateTime.MinValue;
			m_eventUserRegister = DateTime.MinValue;
		}
		
		/// <summary>
		/// Also resets the changed flag to false.
		/// </summary>
		public void SetEventInfo(DateTime eventCompleteDate)
		{
			m_eventChanged = false;
			m_eventCompleteDate = eventCompleteDate;
		}	
		
		public void SetEventUserRegister(DateTime eventUserRegister)
		{
			m_eventUserRegister = eventUserRegister;
		}
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			packet.Write(this.EventIndex);
			packet.Write(m_eventCompleteDate);
			packet.Write(m_eventUserRegister);
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			short index = packet.ReadInt16();
			
			// Null when the index is unknown; EventIndex then returns the index that was read,
			// and IsEventPerformable returns false.
			m_eventIndex = index;
			m_eventData = ServerData.Instance.m_eventData.GetEventData(index);
			m_eventCompleteDate	= packet.ReadDateTime();
			m_eventUserRegister	= packet.ReadDateTime();
		}
	}
}
