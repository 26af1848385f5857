/*
 * Holds one adventure entry (id, kind, name, enabled flag, heart cost and schedule) and moves it
 * to and from packets. SetInfo, WriteToPacket and ReadFromPacket all take the same private lock,
 * so a packet write never sees half-updated fields. ReadFromPacket must read fields in exactly the
 * order WriteToPacket writes them: id as Int16, type as one byte, name, enabled flag, cost as
 * Int32, then the schedule.
 */
using UnityEngine;
using VallaDor;

namespace Server
{
    public class AdventureData : IPacketSerialize
    {
        public enum Type : byte
        {
            Normal,
            Special,
            Event
        }

        /// <summary>
        /// Per-instance lock object that guards every field update and every serialization.
        /// </summary>
        private object m_asyncObject = null;
        
        public AdventureData()
        {
            // An id of -1 marks an entry that neither SetInfo nor a packet has filled yet.
            m_id = -1;
            m_type = Type.Normal;
            m_name = string.Empty;
            m_asyncObject = new object();
            m_enable = false;
            m_heartCost = 0;
            m_schedule = new ScheduleDateTime();
        }

        public short m_id { get; protected set; }

        public Type m_type { get; protected set; }

        public string m_name { get; protected set; }

        public bool m_enable { get; protected set; }

        public int m_heartCost { get; protected set; }

        public ScheduleDateTime m_schedule { get; protected set; }

        public void SetInfo(short id, Type type, string name, bool enable, int heartCost, ScheduleDateTime schedule)
        {
            lock( m_asyncObject)
            {
                m_id = id;
                m_type = type;
                m_name = name;
                m_enable = enable;
                m_heartCost = heartCost;
                m_schedule = schedule;
            }
        }
        
        public void WriteToPacket( SendPacket packet)
        {
            lock( m_asyncObject)
            {
                packet.Write( m_id);
                packet.Write( (byte)m_type);
                packet.Write( m_name);
                packet.Write( m_enable);
                packet.Write( m_heartCost);
                packet.Write( m_schedule);
            }
        }
        
        public void ReadFromPacket( ReceivePacket packet)
        {
            lock( m_asyncObject)
            {
                m_id = packet.ReadInt16();
                // The kind travels as a single byte and is cast straight back to Type.
                m_type = (Type)packet.ReadByte();
                m_name = packet.ReadString();
                m_enable = packet.ReadBoolean();
                m_heartCost = packet.ReadInt32();
                // The schedule is read into the object the constructor created, rather than into a
                // newly created one.
                packet.Read( m_schedule);
            }
        }
    }
}
