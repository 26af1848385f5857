/*
 * Holds a player's state for one character: level, custom name, open flag, activation flag and
 * time, last event-use time, and the CharacterData it belongs to. Most changing methods take a
 * private lock and set m_changeProperty to mark the record as changed. Init, SetInfo and packet
 * reads do not set that flag. Level-up prices come from a static table indexed by the character's
 * m_character value and current level. ReadFromPacket turns the serialized character id back into
 * CharacterData through ServerData.
 */
using UnityEngine;
using System;

using VallaDor;

namespace Server
{
    public class CharacterInfo : IPacketSerialize
    {
        public CharacterInfo()
        {
            m_asyncObject = new object();
            // The default constructor binds to the character with id 0 in the global character
            // table.
            m_characterData = ServerData.Instance.m_charactersData.GetCharacterData(0);
            Init();
        }

        public CharacterInfo( CharacterData characterData)
        {
            m_asyncObject = new object();
            m_characterData = characterData;
            Init();
        }

        public byte m_level { get; protected set; }
        public string m_name { get; set; }
        public bool m_open { get; protected set; }
        public bool m_activate { get; protected set; }
        public DateTime m_activateDateTime { get; protected set; }
        public DateTime m_useEventDateTime { get; protected set; }
        public CharacterData m_characterData { get; protected set; }
        /// <summary>
        /// Marks the record as changed. Copy, Activate, SetName, IncreaseLevel, EventCharacterUse
        /// and Open set it, and Init clears it.
        /// </summary>
        public bool m_changeProperty { get; protected set; }

        private System.Object m_asyncObject = null;

        /// <summary>
        /// Coin cost to level up. Rows are indexed by m_character and columns by the current level,
        /// 0 to 10. Column 0 holds -1, which GetCoinForLevelUp treats as unavailable. Example: row
        /// 2 at level 3 costs 11000.
        /// </summary>
        public static int[,] m_levelUpCoinCost = new int[,]
        {
            {  -1,  500,  700, 1000, 1300, 1600, 1900, 2200,  2500, 3000,  3600},  // MENT
            {  -1,  500,  700, 1000, 1300, 1600, 1900, 2200,  2500, 3000,  3600},  // FDWN
            {  -1, 6000, 8000,11000,14000,17000,20000,23000, 26000,29000, 32000},  // HCP1
            {  -1, 6000, 8000,11000,14000,17000,20000,23000, 26000,29000, 32000},  // HCP2
            {  -1, 6000, 8000,11000,14000,17000,20000,23000, 26000,29000, 32000},  // HCP3
            {  -1,16000,18000,20000,22000,24000,27000,30000, 33000,37000, 41000},  // LASI
            {  -1,16000,18000,20000,22000,24000,27000,30000, 33000,37000, 41000},  // MNMA
            {  -1,16000,18000,20000,22000,24000,27000,30000, 33000,37000, 41000},  // MNMN
            {  -1,25000,28000,31000,34000,37000,41000,45000, 49000,55000, 61000},  // SLER
            {  -1,25000,28000,31000,34000,37000,41000,45000, 49000,55000, 61000},  // SLEH
            {  -1,38000,42000,46000,50000,54000,58000,62000, 66000,71000, 76000},  // KING
            {  -1,38000,42000,46000,50000,54000,58000,62000, 66000,71000, 76000},  // SINS
            {  -1,38000,42000,46000,50000,54000,58000,62000, 66000,71000, 76000},  // SINH
        };

        public void Init()
        {
            lock( m_asyncObject)
            {
                m_level = 1;
                m_name = string.Empty;
                m_open = false;
                m_activate = false;
                m_activateDateTime = DateTime.MinValue;
				m_useEventDateTime = DateTime.MinValue;
                m_changeProperty = false;
            }
        }

        /// <summary>
        /// Copies this record into target without taking either lock, shares the same character
        /// data reference, and marks target as changed. Clone is called on m_name, so m_name must
        /// not be null here.
        /// </summary>
        public void Copy( CharacterInfo target)
        {
            target.m_level = m_level;
            target.m_name = m_name.Clone() as string;
            target.m_open = m_open;
            target.m_activate = m_activate;
            target.m_activateDateTime = m_activateDateTime;
			target.m_useEventDateTime = m_useEventDateTime;
            target.m_changeProperty = true;
            target.m_characterData = m_characterData;
        }

        /// <summary>
        /// Activates only once. It returns false if the character is already active; otherwise it
        /// stamps the current server time.
        /// </summary>
        public bool Activate()
        {
            lock( m_asyncObject)
            {
                if( m_activate)
                    return false;
                m_activate = true;
                m_activateDateTime = ServerData.GetTime();
                m_changeProperty = true;
            }
            return true;
        }

        public void SetType( Int16 charType)
        {
            // Changes the character data without the lock and without marking the record as
            // changed.
            m_characterData = ServerData.Instance.m_charactersData.GetCharacterData( charType); 
        }

        /// <summary>
        /// Bulk load of stored values; the record is not marked as changed.
        /// </summary>
        public void SetInfo( byte level, string name, bool open, bool activate, DateTime activateDateTime, DateTime useEventDateTime)
        {
            lock( m_asyncObject)
            {
                m_level = level;
                m_name = name;
                m_open = open;
                m_activate = activate;
                m_activateDateTime = activateDateTime;
				m_useEventDateTime = useEventDateTime;
            }
        }

        public void SetName( string name)
        {
            lock( m_asyncObject)
            {
                m_name = name;
                m_changeProperty = true;
            }
        }

        /// <summary>
        /// Refuses to level up at level 10 or above. The IsMaxLevel check happens before the lock
        /// is taken.
        /// </summary>
        public bool IncreaseLevel()
        {
            if( IsMaxLevel())
                return false;

            lock( m_asyncObject)
            {
                m_level++;
                m_changeProperty = true;
            }
            return true;
        }

        /// <summary>
        /// Open characters earn coins, and all others earn bells.
        /// </summary>
        public PointType GetPossiblePointType()
        {
            if( m_open)
                return PointType.Coin;
            return PointType.Bell;
        }

        /// <summary>
        /// Reads the cost for the next level from the table at the character row and the current
        /// level. Example: row 0 at level 1 costs 500. A -1 cell, or any exception during the
        /// lookup such as an index outside the table, returns 999999999 instead.
        /// </summary>
        public int GetCoinForLevelUp()
        {
            try {
                int cost = m_levelUpCoinCost[(int)m_characterData.m_character, m_level];
                if(cost < 0)
                    return 999999999;
                else
                    return cost;
            }
            catch {
                return 999999999;
            }
        }
        public bool IsMaxLevel()
        {
            if( m_level >= 10)
                return true;
            return false;
        }

		/// <summary>
		/// Event use needs an inactive character whose data has m_useEvent set, and at least one
		/// full day since m_useEventDateTime. Example: last use at 10:00 and a check at 09:59 the
		/// next day is 0.999 days, so it returns false. After Init the time is DateTime.MinValue,
		/// so the day check passes.
		/// </summary>
		public bool IsUseEventCharacter()
		{
            if( m_activate)
                return false;

			if( !m_characterData.m_useEvent)
				return false;

			var total = (ServerData.GetTime() - m_useEventDateTime).TotalDays;
			if( total < 1.0f)
				return false;
			return true;
		}

		// 이벤트 캐릭터 사용을 하면 이걸 호출해주어야 합니다.
		public void EventCharacterUse()
		{
			// Records the time from which IsUseEventCharacter measures the one-day wait.
			lock( m_asyncObject)
			{
				m_useEventDateTime = ServerData.GetTime();
				m_changeProperty = true;
			}
		}

        /// <summary>
        /// Sets the open flag to the given value and marks the record as changed, even when the
        /// value is unchanged.
        /// </summary>
        public void Open(bool open)
        {
            lock( m_asyncObject)
            {
                m_open = open;
				m_changeProperty = true;
            }
        }

        public void WriteToPacket( SendPacket packet)
        {
            lock( m_asyncObject)
            {
                // The character id is written first, so ReadFromPacket can resolve CharacterData
                // before reading the rest.
                packet.Write( m_characterData.m_character);
                packet.Write( m_level);
                packet.Write( m_name);
                packet.Write( m_open);
                packet.Write( m_activate);
                packet.Write( m_activateDateTime);
				packet.Write( m_useEventDateTime);
            }
        }

        public void ReadFromPacket( ReceivePacket packet)
        {
            lock( m_asyncObject)
            {
                Int16 character = packet.ReadInt16();
                m_characterData = ServerData.Instance.m_charactersData.GetCharacterData( character);
                m_level = packet.ReadByte();
                m_name = packet.ReadString();
                m_open = packet.ReadBoolean();
                m_activate = packet.ReadBoolean();
                m_activateDateTime = packet.ReadDateTime();
				m_useEventDateTime = packet.ReadDateTime();
            }
        }
    }
}
