/*
 * Tracks a player's attendance progress: how many days they attended, the current week index, the
 * last attendance time and the start date of the cycle. Dates come from ServerData.GetTime. The
 * week index selects a reward list from the shared attendance reward table. Fields serialize in
 * the order count, week, last time, start time, and ReadFromPacket expects that same order.
 */
using System;
using System.Collections.Generic;
using VallaDor;

namespace Server
{
    public class Attend : IPacketSerialize
    {
        /// <summary>
        /// AttendResetRemain uses this day count to wrap negative weekday differences.
        /// </summary>
        public static readonly int m_attendWeekDayCount = 7;
        public static readonly int m_attendWeekCount = 3;

        private int m_attendCount;
        private int m_attendWeek;
        private DateTime m_attendLast;
        private DateTime m_attendStart;

        public Attend()
        {
            Init();
        }

        /// <summary>
        /// Attendance is possible once per calendar day. This is true whenever today's server date
        /// differs from the date of the last attendance, which includes the state right after Init,
        /// where the last time is DateTime.MinValue.
        /// </summary>
        public bool IsAttendPossible
        {
            get
            {
                return ( ServerData.GetTime().Date != m_attendLast.Date );
            }
        }
        
        public int AttendCount
        {
            get { return m_attendCount; }
        }

        public int AttendWeek
        {
            get { return m_attendWeek; }
        }

        /// <summary>
        /// Days left until the week resets, computed from the weekday offset between the last
        /// attendance and the start date. Example: start on Friday (5) and last attendance on
        /// Monday (1) gives 1 - 5 = -4, wrapped to 3, so 7 - 3 = 4 days remain. When both dates
        /// fall on the same weekday the result is 7.
        /// </summary>
        public int AttendResetRemain
        {
            get
            {
                int resetRemain = (int)m_attendLast.DayOfWeek - (int)m_attendStart.DayOfWeek;
                resetRemain = ( resetRemain < 0 ) ? resetRemain + m_attendWeekDayCount : resetRemain;
                resetRemain = m_attendWeekDayCount - resetRemain;
                return resetRemain;
            }
        }
        public List<PresentInfo> AttendReward
        {
            get
            {
                // Returns null when the week index is outside the reward table.
                return ServerData.Instance.m_attendReward.GetAttendReward( m_attendWeek);
            }
        }

        public void Init()
        {
            m_attendCount = 0;
            m_attendWeek = 0;
            m_attendLast = DateTime.MinValue;
            // The cycle starts at today's server date, with the time of day removed.
            m_attendStart = ServerData.GetTime().Date;
        }

        public void WriteToPacket( SendPacket packet)
        {
            packet.Write( m_attendCount);
            packet.Write( m_attendWeek);
            packet.Write( m_attendLast);
            packet.Write( m_attendStart);
        }

        public void ReadFromPacket( ReceivePacket packet)
        {
            m_attendCount = packet.ReadInt32();
            m_attendWeek = packet.ReadInt32();
            m_attendLast = packet.ReadDateTime();
            m_attendStart = packet.ReadDateTime();
        }
    }
}
