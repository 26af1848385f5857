using System;

namespace VallaDor
{
	/// <summary>
	/// When something (a mission, an adventure) is open. On the wire: u8 type, DateTime start,
	/// DateTime end (ticks).
	/// </summary>
	public class ScheduleDateTime : IPacketSerialize
	{
		public enum Type : byte
		{
			Always,		// open at any time
			Period,		// open from m_start to m_end, once
			Weekly,		// open from m_start to m_end, and again every 7 days after
		}

		public Type m_type;
		public DateTime m_start;
		public DateTime m_end;

		public ScheduleDateTime()
		{
			m_type = Type.Always;
		}

		/// <summary>
		/// Time left in the open window at now; TimeSpan.Zero when closed or over.
		/// </summary>
		public TimeSpan RemainDateTime(DateTime now)
		{
			switch (m_type)
			{
			case Type.Period:
				if (now < m_start || now >= m_end)
					return TimeSpan.Zero;
				return m_end - now;
			case Type.Weekly:
				if (now < m_start)
					return TimeSpan.Zero;
				// Where now falls in the week that starts at m_start.
				TimeSpan inWeek = TimeSpan.FromTicks((now - m_start).Ticks % (TimeSpan.TicksPerDay * 7));
				if (inWeek >= m_end - m_start)
					return TimeSpan.Zero;
				return (m_end - m_start) - inWeek;
			default:
				return DateTime.MaxValue - now;
			}
		}

		public void WriteToPacket(SendPacket packet)
		{
			packet.Write((byte)m_type);
			packet.Write(m_start);
			packet.Write(m_end);
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			m_type = (Type)packet.ReadByte();
			m_start = packet.ReadDateTime();
			m_end = packet.ReadDateTime();
		}
	}
}
