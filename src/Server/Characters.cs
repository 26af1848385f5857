/*
 * Keeps per-character state as CharacterInfo objects keyed by character type. They are created at
 * construction from every entry in ServerData.Instance.m_charactersData, so that table must be
 * loaded first. Every use of the dictionary goes through one per-instance lock.
 * GetRandomActiveCharInfo copies the active entries under the lock and picks one after releasing
 * it. The two IsFullActivate checks exempt character type 1. WriteToPacket sends an Int16 count
 * followed by each info, and ReadFromPacket replaces the whole dictionary from that layout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Server
{
	public class Characters : VallaDor.IPacketSerialize
	{
		protected object m_asyncObject;
		
		public Dictionary<Int16, CharacterInfo> m_characterList { get; protected set; }
		
		public Characters()
		{
			m_asyncObject = new object();
			
			m_characterList = new Dictionary<Int16, CharacterInfo>(ServerData.Instance.m_charactersData.m_characterDataList.Count);
			
			foreach(var characterData in ServerData.Instance.m_charactersData.m_characterDataList)
			{
				CharacterInfo characterInfo = new CharacterInfo(characterData.Value);
				
				// The key is the data's own m_character, not the key of the source dictionary.
				m_characterList.Add((Int16)characterData.Value.m_character, characterInfo);
			}
		}
		
		public void Init()
		{
			lock(m_asyncObject)
			{
				foreach(var character in m_characterList)
				{
					character.Value.Init();
				}
			}
		}
		
		public CharacterInfo GetCharInfo(Int16 charType)
		{
			CharacterInfo charInfo;
			lock(m_asyncObject)
			{
				if( m_characterList.TryGetValue(charType, out charInfo) == false )
				{
					return null;
				}
			}
			
			return charInfo;
		}
		
		//활성화된 캐릭터들 중 한마리의 캐릭터 정보를 반환
		public CharacterInfo GetRandomActiveCharInfo()
		{
			List<CharacterInfo> activeCharInfoList = new List<CharacterInfo>(m_characterList.Count);
				
			lock(m_asyncObject)
			{
				//활성화된 캐릭터 리스트 생성
				foreach(var character in m_characterList)
				{
					if(character.Value.m_activate)
					{
						activeCharInfoList.Add(character.Value);
					}
				}
			}
			
			//활성화된 캐릭터가 없으면 null
			if(activeCharInfoList.Count == 0)
				return null;
			
			//랜덤으로 한마리 선택
			return activeCharInfoList[ VallaDor.Randomize.RandomRange(0, activeCharInfoList.Count) ];
		}
		
		public bool IsFullActivateCharacter()
		{
			lock(m_asyncObject)
			{	
				foreach(var character in m_characterList)
				{
					// Type 1 is skipped, so it never makes the result false, and an empty
					// dictionary returns true.
					if(character.Value.m_characterData.m_character == 1) continue;
					
					if(!character.Value.m_activate) return false;
				}
			}
			
			return true;
		}
		
		public bool IsFullActivateMaxLevelCharacter()
		{
			lock(m_asyncObject)
			{	
				foreach(var character in m_characterList)
				{
					if(character.Value.m_characterData.m_character == 1) continue;
					
					if(!character.Value.m_activate) return false;
					
					// Both conditions must hold for each character that is not skipped, and the
					// first failure ends the scan.
					if(!character.Value.IsMaxLevel()) return false;
				}
			}
			
			return true;
		}

		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(m_asyncObject)
			{
				packet.Write((Int16)m_characterList.Count);
				
				foreach(var character in m_characterList)
				{
					character.Value.WriteToPacket(packet);
				}
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
				m_characterList.Clear();
				
				Int16 characterCount = packet.ReadInt16();
				
				for(Int16 i=0; i<characterCount; ++i)
				{
					// The info starts without data. Its ReadFromPacket must supply m_characterData
					// before the Add below reads the key from it, and a repeated type makes
					// Dictionary.Add throw.
					CharacterInfo characterInfo = new CharacterInfo((CharacterData)null);
					
					characterInfo.ReadFromPacket(packet);
					
					m_characterList.Add(characterInfo.m_characterData.m_character, characterInfo);
				}
			}
		}
	}
}
