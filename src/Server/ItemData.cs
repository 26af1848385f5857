/*
 * Defines items (type, use flags, name and experience value) and ItemsData, a lock-guarded map
 * from item type to definition. Each ItemData is written as an Int16 type, a byte of use flags,
 * the name and an Int32 experience value. ItemsData puts an Int32 count before its entries and
 * rebuilds the map on read, keyed by the type each entry carries.
 */
using UnityEngine;
using System;

namespace Server
{
	public class ItemData : VallaDor.IPacketSerialize
	{
		public enum Type : short
		{
			None	= 0,
			MediumQualityTonic	= 1,
			HighQualityTonic	= 2,
			VeryHighQualityTonic	= 3,
			EarthSpirit = 101,
			SkySpirit = 102,
			GodSpirit = 103,
		}
		
		/// <summary>
		/// Flags combine: an item usable for both character and pet level-up has 1 | 4 = 5.
		/// </summary>
		[Flags]
		public enum UseType : byte
		{
			None			= 0,
			CharacterLevelUp= 1 << 0,
			CharacterEvolution = 1 << 1,
			PetLevelUp		= 1 << 2,
			PetEvolution	= 1 << 3
		}
		
		public Type m_type { get; protected set; }
		public UseType m_useType { get; protected set; }
		public string m_name { get; protected set; }
		public int m_experience { get; protected set; }
		
		
		protected object m_asyncObject;
		
		public ItemData()
		{
			m_asyncObject = new object();
			
			// m_useType is not set here and keeps its default, None.
			m_type = Type.None;
			m_name = string.Empty;
			m_experience = 0;
		}
		
		public ItemData(Type type, UseType useType, string name, int experience)
		{
			m_asyncObject = new object();
			
			m_type = type;
			m_useType = useType;
			m_name = name;
			m_experience = experience;
		}
		
		public void SetInfo(Type type, UseType useType, string name, int experience)
		{
			lock(m_asyncObject)
			{
				m_type = type;
				m_useType = useType;
				m_name = name;
				m_experience = experience;
			}
		}
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(m_asyncObject)
			{
				packet.Write((Int16)m_type);
				// UseType is declared as a byte, so this cast keeps every flag.
				packet.Write((byte)m_useType);
				packet.Write(m_name);
				packet.Write(m_experience);
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
				m_type = (Type)packet.ReadInt16();
				m_useType = (UseType)packet.ReadByte();
				m_name = packet.ReadString();
				m_experience = packet.ReadInt32();
			}
		}
	}
	
	public class ItemsData : VallaDor.IPacketSerialize
	{
		public System.Collections.Generic.Dictionary<ItemData.Type, ItemData> m_itemDataMap { get; protected set; }
		
		protected object m_asyncObject;
		
		public ItemsData()
		{
			m_asyncObject = new object();
			
			m_itemDataMap = new System.Collections.Generic.Dictionary<ItemData.Type, ItemData>();
		}
		
		public ItemData GetItemData(ItemData.Type type)
		{
			ItemData data;
			
			lock(m_asyncObject)
			{
				if(m_itemDataMap.TryGetValue(type, out data) == false)
				{
					return null;
				}
			}
				
			return data;
		}
		
		/// <summary>
		/// Entries go out in the dictionary's enumeration order.
		/// </summary>
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(m_asyncObject)
			{
				packet.Write(m_itemDataMap.Count);
				foreach(var kvp in m_itemDataMap)
				{
					kvp.Value.WriteToPacket(packet);
				}
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
				m_itemDataMap.Clear();
				
				int count = packet.ReadInt32();
				
				for(int i=0; i<count; ++i)
				{
					// A repeated type in the packet makes Dictionary.Add throw, and the entries
					// read before it stay in the map.
					ItemData data = new ItemData();
					data.ReadFromPacket(packet);
					
					m_itemDataMap.Add(data.m_type, data);
				}
			}
		}
	}
}
