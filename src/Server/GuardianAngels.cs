/*
 * Holds a small list of FriendInfo entries under its own lock, with a guid lookup and packet
 * serialization. WriteToPacket sends a one-byte count followed by each entry, and ReadFromPacket
 * clears the list and rebuilds it from that same layout.
 */
using System;
using System.Collections.Generic;
using VallaDor;
using Server.MasterTable;

namespace Server
{
    // =================================================================================
    // 보호천사들을 가지는 클래스
    // =================================================================================
    public class GuardianAngels : IPacketSerialize
    {
        private object m_asyncObject;

        #region 퍼블릭 변수
        public List<FriendInfo> m_guardianAngelList { get; protected set; }                         // 보호천사 정보 Get
        #endregion
        #region 퍼블릭 메서드
        public GuardianAngels()
        {
            m_asyncObject = new object();
            m_guardianAngelList = new List<FriendInfo>(5);
        }

        public void Init()
        {
            lock (m_asyncObject)
            {
                m_guardianAngelList.Clear();
            }
        }

        /// <summary>
        /// Linear scan returning the first entry with a matching guid, or null when none matches.
        /// </summary>
        public FriendInfo GetGuardianAngel(Guid guid)
        {
            lock (m_asyncObject)
            {
                for (int i = 0; i < m_guardianAngelList.Count; ++i)
                {
                    if (m_guardianAngelList[i].m_guid == guid)
                    {
                        return m_guardianAngelList[i];
                    }
                }
                return null;
            }
        }

        public void WriteToPacket(SendPacket packet)
        {
            lock (m_asyncObject)
            {
                // The count is sent as a single byte and read back with ReadByte, so both sides
                // must agree on that width.
                packet.Write((byte)m_guardianAngelList.Count);
                foreach (FriendInfo guardianAngel in m_guardianAngelList)
                {
                    guardianAngel.WriteToPacket(packet);
                }
            }
        }

        public void ReadFromPacket(ReceivePacket packet)
        {
            lock (m_asyncObject)
            {
                // Existing entries are discarded first, so each read replaces the list rather than
                // adding to it.
                m_guardianAngelList.Clear();
                int cnt = packet.ReadByte();
                for (int i = 0; i < cnt; ++i)
                {
                    // Each entry is a fresh FriendInfo filled by its own ReadFromPacket, in the
                    // layout WriteToPacket produced.
                    FriendInfo guardianAngel = new FriendInfo();
                    guardianAngel.ReadFromPacket(packet);
                    m_guardianAngelList.Add(guardianAngel);
                }
            }
        }
        #endregion
    }
}
