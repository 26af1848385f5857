/*
 * Tracks how many of one boost a player holds, together with the BoostData describing that boost.
 * IncreaseCount and Use set m_changeProperty to mark the entry as changed. Init clears that flag,
 * while SetInfo and packet reads leave it as it is. The packet form is the boost id followed by
 * the count.
 */
using System;

using VallaDor;

namespace Server
{
	public class BoostInfo : IPacketSerialize
    {
        /// <summary>
        /// The boost data may be null, as when Boosts creates an instance before reading it from a
        /// packet; ReadFromPacket then fills it in.
        /// </summary>
        public BoostInfo( BoostData boostData)
        {
            m_asyncObject = new object();
            m_boostData = boostData;
            Init();
        }

        public BoostData m_boostData { get; protected set; }
        public short m_boostCount { get; protected set;}
		public bool m_changeProperty {get;protected set;}

		private System.Object m_asyncObject = null;
		
		public void Init()
        {
			lock( m_asyncObject)
            {
                m_boostCount = 0;
                m_changeProperty = false;
            }
        }

        public void SetInfo( short boostCount)
        {
			lock( m_asyncObject)
            {
                m_boostCount = boostCount;
            }
        }

        /// <summary>
        /// Rejects zero or negative amounts by returning false and leaves the count unchanged.
        /// </summary>
        public bool IncreaseCount( short count)
        {
            if( count <= 0)
                return false;

			lock( m_asyncObject)
            {
                m_boostCount += count;
				m_changeProperty = true;
            }
            return true;
        }

        /// <summary>
        /// Consumes one boost. When none are left it returns false without any change, so this
        /// method never drops the count below zero.
        /// </summary>
        public bool Use()
        {
			lock( m_asyncObject)
            {
                if( m_boostCount <= 0)
                    return false;
                m_boostCount--;
				m_changeProperty = true;
            }
			return true;
        }

        public void WriteToPacket( SendPacket packet)
        {
			lock( m_asyncObject)
            {
                packet.Write( m_boostData.m_boost);
                packet.Write( m_boostCount);
            }
        }
		
		public void ReadFromPacket( ReceivePacket packet)
        {
			lock( m_asyncObject)
            {
                short boost = packet.ReadInt16();
                // The boost is resolved by id from the global boost table, and GetBoostData
                // returns null for an id it does not hold.
                m_boostData = ServerData.Instance.m_boostsData.GetBoostData( boost);
                m_boostCount = packet.ReadInt16();
            }
        }
    }
}
