/*
 * Keeps all adventure entries keyed by their id. The map serializes as an Int32 count followed by
 * each entry in its own packet format. Every access to the map goes through one private lock.
 */
using UnityEngine;
using System.Collections.Generic;

using VallaDor;

namespace Server
{
    public class AdventuresData : IPacketSerialize
    {
        private object m_asyncObject = null;
        
        public AdventuresData()
        {
            m_asyncObject = new object();
            m_adventureDataMap = new Dictionary<short, AdventureData>();
        }

        public Dictionary<short, AdventureData> m_adventureDataMap { get; protected set; }

        /// <summary>
        /// Returns the entry for the id, or null when the map has no entry with that id.
        /// </summary>
        public AdventureData GetAdventureData(short id)
        {
            AdventureData adventureData = null;
            lock( m_asyncObject)
            {
                if( m_adventureDataMap.TryGetValue( id, out adventureData) == false)
                    return null;
            }

            return adventureData;
        }

        public void WriteToPacket( SendPacket packet)
        {
            lock( m_asyncObject)
            {
                // The count is written as Int32 to match the ReadInt32 in ReadFromPacket.
                packet.Write( m_adventureDataMap.Count);
                foreach( var elem in m_adventureDataMap)
                {
                    elem.Value.WriteToPacket( packet);
                }
            }
        }
        
        public void ReadFromPacket( ReceivePacket packet)
        {
            lock( m_asyncObject)
            {
                // Reading replaces the whole map, so entries missing from the packet are dropped.
                m_adventureDataMap.Clear();
                
                int count = packet.ReadInt32();
                for( int i = 0; i < count; ++i)
                {
                    AdventureData adventureData = new AdventureData();
                    adventureData.ReadFromPacket( packet);
                    
                    // Entries are keyed by the id just read; Dictionary.Add throws if two entries
                    // in the packet share an id.
                    m_adventureDataMap.Add( adventureData.m_id, adventureData);
                }
            }
        }
    }
}
