/*
 * A table of CharacterData keyed by character type, with a lookup that returns null and a packet
 * round trip. Unlike the objects it holds, it takes no lock.
 */
using System;
using System.Collections.Generic;

namespace Server
{
	public class CharactersData : VallaDor.IPacketSerialize
	{
		public Dictionary<Int16, CharacterData> m_characterDataList { get; protected set; }
		
		public CharactersData ()
		{
			m_characterDataList = new Dictionary<Int16, CharacterData>();
		}
		
		public CharacterData GetCharacterData(Int16 charType)
		{
			CharacterData charData;
			if( m_characterDataList.TryGetValue(charType, out charData) == false )
			{
				return null;
			}
			
			return charData;
		}
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			packet.Write((Int16)m_characterDataList.Count);
				
			foreach(var characterData in m_characterDataList)
			{
				characterData.Value.WriteToPacket(packet);
			}
		}

		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{	
			m_characterDataList.Clear();
			
			Int16 characterCount = packet.ReadInt16();
			
			for(Int16 i=0; i<characterCount; ++i)
			{
				// ReadFromPacket replaces the constructor's type 0 with the type read from the
				// packet, and that type becomes the key, so a repeated type makes Dictionary.Add
				// throw.
				CharacterData characterData = new CharacterData(0);
				
				characterData.ReadFromPacket(packet);
				
				m_characterDataList.Add(characterData.m_character, characterData);
			}
		}
	}
}
