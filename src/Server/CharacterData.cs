/*
 * Holds one character's catalog entry: name, mission text, whether it is sold in the shop, cash
 * and coin prices with percentage discounts, an event flag and the display tag inherited from
 * Display. The type code comes from the constructor or from ReadFromPacket, and SetInfo fills in
 * the rest. SetInfo, WriteToPacket and ReadFromPacket share one per-instance lock, so a packet
 * never sees half of an update. The discount getters read the fields without that lock.
 * WriteToPacket and ReadFromPacket must keep the same field order and widths.
 */
using UnityEngine;
using System;

namespace Server
{
	public class CharacterData : Display, VallaDor.IPacketSerialize
	{
		protected object m_asyncObject;
		
		public Int16 m_character { get; protected set; }
		public string m_name { get; protected set; }
		public string m_missionDescription { get; protected set; }
		public bool m_shop { get; protected set; }
		public Int32 m_cashCost { get; protected set; }
		public Int64 m_coinCost { get; protected set; }
		public byte m_bellDiscountRate { get; protected set; }
		public byte m_coinDiscountRate { get; protected set; }
		
		public bool m_useEvent { get; protected set; }
		public DateTime m_newDate { get; protected set; }
		
		public CharacterData(Int16 charType)
		{
			m_character = charType;
			
			m_asyncObject = new object();
		}
		
		/// <summary>
		/// cashDiscountRate is stored in m_bellDiscountRate, which GetCashCostApplyDiscount reads,
		/// and m_character keeps the value the constructor gave it.
		/// </summary>
		public void SetInfo(string name, string missionDescription, bool shop, Int32 cashCost, Int64 coinCost, byte cashDiscountRate, byte coinDiscountRate, bool useEvent, DisplayType displayType)
		{
			lock(m_asyncObject)
			{
				m_shop = shop;
				
				m_name = name;
				m_missionDescription = missionDescription;
				m_cashCost = cashCost;
				m_coinCost = coinCost;
				m_bellDiscountRate = cashDiscountRate;
				m_coinDiscountRate = coinDiscountRate;
				m_useEvent = useEvent;
				
				m_displayType = displayType;
			}
		}
		
		public int GetCashCostApplyDiscount()
		{
			// The rate is a whole percent, and the discount amount is truncated before it is
			// subtracted, so the price rounds up: a cost of 999 at rate 15 gives a discount of
			// 149.85, cut to 149, for a result of 850.
			int discountCost = m_cashCost - (int)(m_cashCost * (m_bellDiscountRate * 0.01f));
			
			return discountCost;
		}
		
		public long GetCoinCostApplyDiscount()
		{
			long discountCost = m_coinCost - (long)(m_coinCost * (m_coinDiscountRate * 0.01f));
			
			return discountCost;
		}
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(m_asyncObject)
			{
				packet.Write(m_character);
				
				packet.Write(m_shop);
				
				packet.Write(m_name);
				packet.Write(m_missionDescription);
				packet.Write(m_cashCost);
				packet.Write(m_coinCost);
				packet.Write(m_bellDiscountRate);
				packet.Write(m_coinDiscountRate);
				packet.Write(m_useEvent);
				packet.Write((byte)m_displayType);
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
				m_character = packet.ReadInt16();
				
				m_shop = packet.ReadBoolean();
				
				m_name = packet.ReadString();
				m_missionDescription = packet.ReadString();
				m_cashCost = packet.ReadInt32();
				m_coinCost = packet.ReadInt64();
				m_bellDiscountRate = packet.ReadByte();
				m_coinDiscountRate = packet.ReadByte();
				m_useEvent = packet.ReadBoolean();
				m_displayType = (DisplayType)packet.ReadByte();
			}	
		}
	}
}
