/*
 * Defines the static description of a boost and the table of all boosts. BoostData carries the id,
 * use type, name, description, price currency, coin cost and the display type inherited from
 * Display. Its packet form holds all of these except the use type. BoostsData keys BoostData by
 * id, and it is the table that BoostInfo and Boosts resolve boost ids against.
 */
using System;
using System.Collections.Generic;

using VallaDor;

namespace Server
{
    public class BoostData : Display, IPacketSerialize
    {
        /// <summary>
        /// Currency used to pay for the boost, reusing the present type enum; it travels as one
        /// byte.
        /// </summary>
        public PresentInfo.Type m_priceType;

		/// <summary>
		/// Known boost ids. m_boost stores them as a raw Int16, so the table can also hold ids that
		/// are not listed here.
		/// </summary>
		public enum Type : Int16
		{
			Bacchus = 0,	// 바쿠스
            SpringWatch = 1, // 스프링 시계방 (S7)
            Milk200ml = 2,  // 우유 200ml (S7)
            TreasureMap = 3, // 보물지도 (S7)
            StandardOfPoint = 4, // 평균 포인트 획득량 증가 (S9)
            StandardOfCoin = 5, // 평균 코인 획득량 증가 (S9)

            RunningMan = 100,
			SuperSpeedRun = 101,
		}

        /// <summary>
        /// Where the boost is used; only SetInfo sets it.
        /// </summary>
        public enum UseType : byte
        {
            Shop,
            InGame,
        }

        /// <summary>
        /// Instances created for a packet read start with id 0, which ReadFromPacket then
        /// overwrites.
        /// </summary>
        public BoostData( Int16 boostType)
        {
            m_boost = boostType;
            m_asyncObject = new object();
        }

        public Int16 m_boost { get; protected set; }
        public UseType m_type { get; protected set; }
        public string m_name{get;protected set;}
        public string m_description{get;protected set;}
        public Int64 m_coinCost{get;protected set;}
        private System.Object m_asyncObject = null;

        /// <summary>
        /// Updates every descriptive field under the lock; the id stays fixed from construction.
        /// </summary>
        public void SetInfo(UseType type,
                            string name,
                            string description,
                            PresentInfo.Type priceType,
                            Int64  coinCost,
                            DisplayType displayType)
        {
            lock( m_asyncObject)
            {
                m_type = type;
                m_name = name;
                m_description = description;
                m_priceType = priceType;
                m_coinCost = coinCost;
                m_displayType = displayType;
            }
        }

		public void WriteToPacket( SendPacket packet)
		{
            lock( m_asyncObject)
            {
                packet.Write(m_boost);
                packet.Write(m_name);
                packet.Write(m_description);
                packet.Write((byte)m_priceType);
                packet.Write(m_coinCost);
                packet.Write((byte)m_displayType);
            }
		}

		public void ReadFromPacket( ReceivePacket packet)
		{
            lock( m_asyncObject)
            {
                m_boost = packet.ReadInt16();
                m_name = packet.ReadString();
                m_description = packet.ReadString();
                // The price type and the display type each travel as one byte and are cast back to
                // their enums.
                m_priceType = (PresentInfo.Type)packet.ReadByte();
                m_coinCost = packet.ReadInt64();
                m_displayType = (Display.DisplayType)packet.ReadByte();
            }
		}
    }

    public class BoostsData : IPacketSerialize
    {
		public Dictionary<Int16, BoostData> m_boostDataList { get; protected set; }

        public BoostsData()
        {
            m_boostDataList = new Dictionary<Int16, BoostData>();
        }

        /// <summary>
        /// Returns null for an unknown id. This class takes no lock.
        /// </summary>
        public BoostData GetBoostData( Int16 boostType)
        {
            BoostData boostData;

            if( m_boostDataList.TryGetValue( boostType, out boostData) == false)
                return null;
            return boostData;
        }

        public void WriteToPacket( SendPacket packet)
        {
            packet.Write( (Int16)m_boostDataList.Count);
            foreach( var elem in m_boostDataList)
            {
                elem.Value.WriteToPacket( packet);
            }
        }

        public void ReadFromPacket( ReceivePacket packet)
        {
            // Reading replaces the whole table; Dictionary.Add throws on a duplicate id in the
            // packet.
            m_boostDataList.Clear();

            Int16 count = packet.ReadInt16();
            for( int i = 0; i < count; ++i)
            {
                var boostData = new BoostData(0);
                boostData.ReadFromPacket( packet);
                m_boostDataList.Add( boostData.m_boost, boostData);
            }
        }
    }
}
