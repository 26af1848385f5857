/*
 * Counts how many of one item a user holds, guarded by a per-instance lock. The packet carries
 * only the Int16 item type and the Int32 count.
 */
using System;

namespace Server
{
	public class ItemInfo : VallaDor.IPacketSerialize
	{
		public ItemData m_itemData { get; protected set; }
		public int m_count {get; protected set; }
		
		protected object m_asyncObject;
		
		public ItemInfo()
		{
			m_asyncObject = new object();
			
			Init();
		}
		
		public ItemInfo(ItemData itemData)
		{
			m_asyncObject = new object();
			
			m_itemData = itemData;
			
			Init();
		}
		
		public void Init()
		{
			lock(m_asyncObject)
			{
				m_count = 0;
			}
		}
		
		public void SetInfo(int count)
		{
			lock(m_asyncObject)
			{
				m_count = count;
			}
		}
		
		public bool IncreaseItemCount(int count)
		{
			lock(m_asyncObject)
			{
				// There is no upper bound or sign check, so this always returns true.
				m_count += count;
			}
			
			return true;
		}
		
		public bool DecreaseItemCount(int count)
		{
			lock(m_asyncObject)
			{
				// A request larger than the count fails and changes nothing: holding 3, taking 5
				// returns false, while taking 3 leaves 0.
				if(m_count < count)
					return false;
				
				m_count -= count;
			}
			
			return true;
		}

		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(m_asyncObject)
			{
				// This needs m_itemData, which the default constructor leaves null until
				// ReadFromPacket runs.
				packet.Write((Int16)m_itemData.m_type);
				packet.Write(m_count);
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
				// The client holds no item table, so the type read is kept in an item of that type.
				ItemData.Type type = (ItemData.Type)packet.ReadInt16();
				m_itemData = new ItemData(type, ItemData.UseType.None, string.Empty, 0);
				m_count = packet.ReadInt32();
			}
		}
	}
}
