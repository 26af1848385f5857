/*
 * Stores the attendance reward table as a list of weeks, where each week is a list of PresentInfo
 * rewards indexed by day. In packets it is a week count, then for each week a reward count
 * followed by that many PresentInfo values, with all counts as Int32.
 */
using System;
using System.Collections.Generic;
using VallaDor;

namespace Server
{
    public class AttendReward : IPacketSerialize
    {
        private List<List<PresentInfo>> m_attendReward = new List<List<PresentInfo>>();

        public AttendReward()
        {
        }

        /// <summary>
        /// Returns the reward for the given week and day, or null when the day is out of range or
        /// the week index is past the end of the table.
        /// </summary>
        public PresentInfo GetAttendReward(int attendWeek, int attendDay)
        {
            if( attendWeek >= m_attendReward.Count)
                return null;

            if( attendDay >= 0 && attendDay < m_attendReward[attendWeek].Count)
                return m_attendReward[attendWeek][attendDay];

            return null;
        }

        /// <summary>
        /// Returns the stored list for the week itself, not a copy, or null for an out-of-range
        /// week.
        /// </summary>
        public List<PresentInfo> GetAttendReward(int attendWeek)
        {
            if( attendWeek >=0 && attendWeek < m_attendReward.Count)
                return m_attendReward[attendWeek];

            return null;
        }

        public void WriteToPacket( SendPacket packet)
        {
            packet.Write( m_attendReward.Count);

            foreach( var attendRewardListByWeek in m_attendReward)
            {
                packet.Write( attendRewardListByWeek.Count);

                foreach( var present in attendRewardListByWeek)
                {
                    packet.Write( present);
                }
            }
        }

        public void ReadFromPacket( ReceivePacket packet)
        {
            // Clearing first means a read replaces the whole table.
            m_attendReward.Clear();

            int attendWeek = packet.ReadInt32();

            for( int i = 0; i < attendWeek; ++i)
            {
                // The week list is added before its rewards are read, so that m_attendReward[i]
                // refers to it inside the inner loop.
                m_attendReward.Add( new List<PresentInfo>());

                int count = packet.ReadInt32();

                for( int j = 0; j < count; ++j)
                {
                    PresentInfo presentInfo = new PresentInfo();
                    packet.Read( presentInfo);

                    m_attendReward[i].Add( presentInfo);
                }
            }
        }
    }
}
