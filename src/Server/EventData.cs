/*
 * Describes one event: its index, how its period and reward frequency work, start and end dates,
 * two time limits, the reward table, a message id and two on/off flags. Instances come from the
 * full constructor or from ReadFromPacket, and after that they are read only through properties.
 * Both paths find the reward through ServerData.Instance.m_eventData.GetEventReward, so rewards
 * must be loaded there first, and an unknown index leaves the reward null. The reward message id
 * is not part of the packet, so an EventData read from a packet keeps the 0 set by the default
 * constructor.
 */
using System;

namespace Server
{
	public class EventData : VallaDor.IPacketSerialize
	{
		public enum PerformType
		{
			NoLimit = 0,
			OnceADay = 1,
			Once = 2,
		};
		
		public enum PeriodType
		{
			Fixed	= 0,	//기간에 따라 
			Daily	= 1,	//매일
		};
		
		public enum Index
		{
			None		= 0,
			Experience	= 1,
			Coin		= 2,
			Sapphire	= 3,
			GamblePet	= 4,
			GambleJewelry = 5,
			/// <summary>
			/// Count is not an event; it equals the number of values above it.
			/// </summary>
			Count		= 6,
		};
		
		short			m_eventIndex;			//인덱스
		PeriodType		m_eventPeriodType;		//기간 타입
		PerformType		m_eventPerformType;		//보상 횟수
		DateTime		m_eventBegin;			//시작일
		DateTime		m_eventEnd;				//종료일
		TimeSpan		m_eventDuration;		//보상 획득 제한시간
		TimeSpan		m_eventLastPeriod;		//보상 획득 최대시간
		EventReward		m_eventReward;			//보상정보
		int				m_eventRewardMessage;	//보상 알림 공지
		bool			m_eventEnable;			//이벤트 진행 여부 on:on, off:off
		/// <summary>
		/// m_eventOn is false after either constructor, and only ReadFromPacket sets it.
		/// </summary>
		bool			m_eventOn;				//배치 여부
		
		public EventData()
		{
			m_eventIndex		= 0;
			m_eventPeriodType	= PeriodType.Fixed;
			m_eventPerformType	= PerformType.NoLimit;
			m_eventBegin		= DateTime.MinValue;
			m_eventEnd			= DateTime.MinValue;
			m_eventDuration		= TimeSpan.Zero;
			m_eventLastPeriod	= TimeSpan.Zero;
			m_eventReward		= null;
			m_eventRewardMessage= 0;
			m_eventEnable		= false;
			m_eventOn			= false;
		}
		
		/// <summary>
		/// eventRewardIndex is only used for the lookup; the object keeps the EventReward it finds,
		/// not the index.
		/// </summary>
		public EventData(short eventIndex, PeriodType eventPeriodType, PerformType eventPerformType, DateTime eventBegin, DateTime eventEnd, TimeSpan eventDuration, TimeSpan eventLastPeriod, short eventRewardIndex, int eventRewardMessage, bool eventEnable)
		{
			m_eventIndex		= eventIndex;
			m_eventPeriodType	= eventPeriodType;
			m_eventPerformType	= eventPerformType;
			m_eventBegin		= eventBegin;
			m_eventEnd			= eventEnd;
			m_eventDuration		= eventDuration;
			m_eventLastPeriod	= eventLastPeriod;
			m_eventReward		= ServerData.Instance.m_eventData.GetEventReward(eventRewardIndex);
			m_eventRewardMessage= eventRewardMessage;
			m_eventEnable		= eventEnable;
			m_eventOn			= false;
		}
		
		public short EventIndex
		{
			get
			{
				return m_eventIndex;
			}
		}
		
		public PeriodType EventPeriodType
		{
			get
			{
				return m_eventPeriodType;
			}
		}
		
		public PerformType EventPerformType
		{
			get
			{
				return m_eventPerformType;
			}
		}
		
		public DateTime EventBegin
		{
			get
			{
				return m_eventBegin;
			}
		}
		
		public DateTime EventEnd
		{
			get
			{
				return m_eventEnd;
			}
		}
		
		public TimeSpan EventDuration
		{
			get
			{
				return m_eventDuration;
			} 
		}
		
		public TimeSpan EventLastPeriod
		{
			get
			{
				return m_eventLastPeriod;
			}
		}
		
		public EventReward EventReward
		{
			get
			{
				return m_eventReward;
			}
		}
		
		public int EventRewardMessage
		{
			get
			{
				return m_eventRewardMessage;
			}
		}
		
		public bool IsEventEnable
		{
			get
			{
				return m_eventEnable;	
			}
		}
	
		public bool IsEventOn
		{
			get
			{
				return m_eventOn;	
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{	
			m_eventIndex		= packet.ReadInt16();
			m_eventPeriodType	= (PeriodType)packet.ReadByte();
			m_eventPerformType	= (PerformType)packet.ReadByte();
			m_eventBegin		= packet.ReadDateTime();
			m_eventEnd			= packet.ReadDateTime();
			// Durations travel as whole seconds, so 3600 becomes a one-hour TimeSpan.
			m_eventDuration		= new TimeSpan(0, 0, packet.ReadInt32());
			m_eventLastPeriod	= new TimeSpan(0, 0, packet.ReadInt32());
			m_eventReward		= ServerData.Instance.m_eventData.GetEventReward(packet.ReadInt16());
			m_eventEnable		= packet.ReadBoolean();
			m_eventOn			= packet.ReadBoolean();
		}

		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			packet.Write(m_eventIndex);
			packet.Write((byte)m_eventPeriodType);
			packet.Write((byte)m_eventPerformType);
			packet.Write(m_eventBegin);
			packet.Write(m_eventEnd);
			// The cast truncates fractions, so a duration of 90.7 seconds is sent as 90. Writing
			// needs a resolved reward, because the line below writes its RewardIndex.
			packet.Write((int)m_eventDuration.TotalSeconds);
			packet.Write((int)m_eventLastPeriod.TotalSeconds);
			packet.Write(m_eventReward.RewardIndex);
			packet.Write(m_eventEnable);
			packet.Write(m_eventOn);
		}
	}
}
