/*
 * Keeps a player's item records in a map keyed by item type, with one lock object guarding every
 * lookup, count check, count change and serialization. The map is filled only by ReadFromPacket,
 * which clears it and rebuilds it from an Int32 count followed by that many serialized ItemInfo
 * entries, keying each by its own item type; WriteToPacket emits the same layout. InsertItem and
 * RemoveItem fail when the type is absent and otherwise leave the count rules to ItemInfo.
 */
using System.Collections.Generic;
using VallaDor;

namespace Server
{
	public class Items : IPacketSerialize
	{
		#region 멤버 변수

		private object m_asyncObject;

		public Dictionary<ItemData.Type, ItemInfo> m_itemMap	{ get; protected set; }

		#endregion

		public Items()
		{
			m_asyncObject = new object();

			m_itemMap = new Dictionary<ItemData.Type, ItemInfo>();
		}

		/// <summary>
		/// Resets each record in place; the entries themselves stay in the map.
		/// </summary>
		public void Init()
		{
			foreach (KeyValuePair<ItemData.Type, ItemInfo> pair in m_itemMap)
			{
				pair.Value.Init();
			}
		}

		public ItemInfo GetItemData(ItemData.Type type)
		{
			ItemInfo itemInfo;

			lock (m_asyncObject)
			{
				if (m_itemMap.TryGetValue(type, out itemInfo) == false)
				{
					return null;
				}
			}

			return itemInfo;
		}

		/// <summary>
		/// Passes only when the type is present, at least count are held and the item's use-type
		/// flags share at least one bit with useType, so useType may combine several flags.
		/// </summary>
		public bool CheckItem(ItemData.UseType useType, ItemData.Type type, int count)
		{
			lock (m_asyncObject)
			{
				ItemInfo itemInfo;

				if (m_itemMap.TryGetValue(type, out itemInfo) == false)
				{
					return false;
				}

				if (itemInfo.m_count < count)
				{
					return false;
				}

				if ((itemInfo.m_itemData.m_useType & useType) == 0)
				{
					return false;
				}
			}

			return true;
		}

		public bool InsertItem(ItemData.Type type, int count)
		{
			lock (m_asyncObject)
			{
				ItemInfo itemInfo;

				if (m_itemMap.TryGetValue(type, out itemInfo) == false)
				{
					return false;
				}

				if (itemInfo.IncreaseItemCount(count) == false)
				{
					return false;
				}
			}

			return true;
		}

		public bool RemoveItem(ItemData.Type type, int count)
		{
			lock (m_asyncObject)
			{
				ItemInfo itemInfo;

				if (m_itemMap.TryGetValue(type, out itemInfo) == false)
				{
					return false;
				}

				if (itemInfo.DecreaseItemCount(count) == false)
				{
					return false;
				}
			}

			return true;
		}

		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				packet.Write(m_itemMap.Count);

				foreach (KeyValuePair<ItemData.Type, ItemInfo> pair in m_itemMap)
				{
					pair.Value.WriteToPacket(packet);
				}
			}
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				m_itemMap.Clear();

				int itemCount = packet.ReadInt32();
				for (int i = 0; i < itemCount; ++i)
				{
					ItemInfo itemInfo = new ItemInfo();
					itemInfo.ReadFromPacket(packet);

					// Dictionary.Add throws if two entries in one packet carry the same type.
					m_itemMap.Add(itemInfo.m_itemData.m_type, itemInfo);
				}
			}
		}
	}
}
