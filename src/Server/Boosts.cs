/*
 * Holds the player's boost inventory as a map from boost id to BoostInfo. The constructor creates
 * one zero-count entry for each boost in ServerData's boost table, so
 * ServerData.Instance.m_boostsData must be loaded before construction. All map operations share
 * one private lock. The map serializes as an Int16 count followed by each BoostInfo.
 */
using System;
using System.Collections.Generic;

using VallaDor;

namespace Server
{
	public class Boosts : IPacketSerialize
    {
        public Boosts()
        {
            m_asyncObject = new object();
            // Capacity is preset to the table size because exactly one entry per boost is added.
            m_boostList = new Dictionary<short, BoostInfo>(ServerData.Instance.m_boostsData.m_boostDataList.Count);
            foreach(var elem in ServerData.Instance.m_boostsData.m_boostDataList)
            {
                var boostInfo = new BoostInfo(elem.Value);
                m_boostList.Add(elem.Value.m_boost, boostInfo);
            }
        }
		
		private System.Object m_asyncObject = null;
		
		protected Dictionary<short,BoostInfo> m_boostList;
		
        /// <summary>
        /// Resets each entry's count to zero and clears its change flag, without removing any
        /// entries.
        /// </summary>
        public void Init()
        {
			lock( m_asyncObject)
            {
                foreach(var elem in m_boostList)
                {
                    elem.Value.Init();
                }
            }
        }

        /// <summary>
        /// Adds count to an existing boost. It returns false for a non-positive count or for an id
        /// not in the map, so this method never creates new boost entries.
        /// </summary>
        public bool InsertBoost( short boostID, short count)
        {
            if( count <= 0)
                return false;

			lock( m_asyncObject)
            {
                BoostInfo boostInfo;
                bool result = m_boostList.TryGetValue( boostID, out boostInfo);
                if( result == false)
                {
                    return false;
                }
                return boostInfo.IncreaseCount( count);
            }
        }

        public BoostInfo GetBoostInfo(short boostID)
        {
            BoostInfo boostInfo = null;
			lock( m_asyncObject)
            {
                if( m_boostList.TryGetValue(boostID, out boostInfo) == false)
                    return null;
            }
            return boostInfo;
        }

        public void WriteToPacket( SendPacket packet)
        {
            lock( m_asyncObject)
            {
                // The count is cast to Int16 to match the ReadInt16 in ReadFromPacket.
                packet.Write( (Int16)m_boostList.Count);
                foreach( var elem in m_boostList)
                {
                    elem.Value.WriteToPacket( packet);
                }
            }
        }

        public void ReadFromPacket( ReceivePacket packet)
        {
            lock( m_asyncObject)
            {
                // Reading replaces the entries created in the constructor with only those present
                // in the packet.
                m_boostList.Clear();
                
                Int16 count = packet.ReadInt16();
                for( int i = 0 ; i < count ; ++i)
                {
                    var boostInfo = new BoostInfo(null);
                    boostInfo.ReadFromPacket( packet);
                    // The entry is keyed by the boost id that BoostInfo.ReadFromPacket resolved,
                    // so that id must exist in the global boost table.
                    m_boostList.Add( boostInfo.m_boostData.m_boost, boostInfo);
                }
            }
        }
    }
}
