/*
 * Holds one player's jewel collection: a JewelryInfo for every catalogue entry, an equip slot set
 * and an inventory size. The constructor copies the catalogue from
 * ServerData.Instance.m_jewelrysData, so the catalogue must already be loaded when a collection is
 * built. Because every catalogue jewel has an entry whether owned or not, the inventory counts as
 * full when the number of activated jewels reaches m_inventoryCount, not by map size. Queries scan
 * the map under the instance lock; the packet layout is inventory size, jewel count, each jewel,
 * then the slot set.
 */
using System.Collections.Generic;
using VallaDor;

namespace Server
{
	public class Jewelrys : IPacketSerialize
	{
		#region 멤버 변수

		private object m_asyncObject;

		public const short m_maxInventoryCount = 20;				// 최대 인벤토리 갯수
		public Dictionary<short, JewelryInfo> m_jewelryMap	{ get; protected set; }
		public JewelrySlot m_jewelrySlot					{ get; protected set; }
		public short m_inventoryCount						{ get; protected set; }		// 인벤토리 크기

		#endregion

		#region 메서드

		/// <summary>
		/// Returns every jewel to level 1 and inactive, restores the inventory to 20 and empties
		/// the slots; the slot reset runs after this lock is released and takes the slot set's own
		/// lock.
		/// </summary>
		public void Init()
		{
			lock (m_asyncObject)
			{
				foreach (KeyValuePair<short, JewelryInfo> pair in m_jewelryMap)
				{
					pair.Value.Init();
				}

				m_inventoryCount = m_maxInventoryCount;
			}

			m_jewelrySlot.Init();
		}

		public JewelryInfo GetJewelryInfo(short jewelryID)
		{
			JewelryInfo jewelry;

			lock (m_asyncObject)
			{
				if (m_jewelryMap.TryGetValue(jewelryID, out jewelry) == false)
				{
					return null;
				}
			}

			return jewelry;
		}

		/// <summary>
		/// A jewel counts as owned only when it has an entry and is activated.
		/// </summary>
		public bool isHaveJewelry(short jewelryID)
		{
			JewelryInfo jewelry = GetJewelryInfo(jewelryID);
			if (jewelry == null)
			{
				return false;
			}

			if (jewelry.m_activate == false)
			{
				return false;
			}

			return true;
		}

		public short GetActiveJewelryCount()
		{
			short activeJewelryCount = 0;

			lock (m_asyncObject)
			{
				foreach (KeyValuePair<short, JewelryInfo> pair in m_jewelryMap)
				{
					if (pair.Value.m_activate)
					{
						++activeJewelryCount;
					}
				}
			}

			return activeJewelryCount;
		}

		public int GetExtendInventoryCost()
		{
			return 45;
		}

		/// <summary>
		/// True at 20 or more, the cap for extending.
		/// </summary>
		public bool IsFullExtendInventory()
		{
			if (m_inventoryCount >= m_maxInventoryCount)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Example: 20 activated jewels with an inventory of 20 is full.
		/// </summary>
		public bool IsFullInventory()
		{
			if (GetActiveJewelryCount() >= m_inventoryCount)
			{
				return true;
			}

			return false;
		}

		public void SetInventoryCount(short count)
		{
			lock (m_asyncObject)
			{
				m_inventoryCount = count;
			}
		}

		/// <summary>
		/// True when every entry is active, and also when the map is empty.
		/// </summary>
		public bool IsFullActivateJewelry()
		{
			lock (m_asyncObject)
			{
				foreach (KeyValuePair<short, JewelryInfo> pair in m_jewelryMap)
				{
					if (pair.Value.m_activate == false)
					{
						return false;
					}
				}
			}

			return true;
		}

		public bool IsFullActivateMaxLevelJewelry()
		{
			lock (m_asyncObject)
			{
				foreach (KeyValuePair<short, JewelryInfo> pair in m_jewelryMap)
				{
					if (pair.Value.m_activate == false)
					{
						return false;
					}

					if (pair.Value.IsMaxLevel() == false)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// 스테이지 플레이 중에 보석을 얻었는지 체크합니다.
		/// </summary>
		/// <returns></returns>
		public bool IsGetSaphireAtPlay()
		{
			// 사파이어를 슬롯에 넣어 두었는지 확인합니다.
			if (m_jewelrySlot.IsExist(12) == false)
			{
				return false;
			}

			// 사파이어의 정보를 얻습니다.
			JewelryInfo saphire = GetJewelryInfo(12);
			// Jewel 12 must be in a slot, present in the map and activated before any roll
			// happens.
			if (saphire == null)
			{
				return false;
			}

			// 사파이어가 활성화 되었는지 확인합니다.
			if (saphire.IsActivate() == false)
			{
				return false;
			}

			// 약 10% 의 확률로 한개씩만 획득합니다.
			double prob = 0.05 + saphire.m_level * 0.005;
			// The chance is 0.05 plus 0.005 per level: level 1 gives 0.055 and level 10 gives
			// 0.10.
			if (Randomize.RandomDouble() < prob)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Only enabled jewels of the given grade are checked; if none match, the result is true.
		/// </summary>
		public bool IsFullActivateMaxLevelJewelryAtGrade(byte grade)
		{
			lock (m_asyncObject)
			{
				foreach (KeyValuePair<short, JewelryInfo> pair in m_jewelryMap)
				{
					// 유효 상품이 아니라면...
					if (pair.Value.m_jewelryData.m_enable == false)
					{
						continue;
					}

					// 다른 레어리티의 보석이라면...
					if (pair.Value.m_jewelryData.m_grade != grade)
					{
						continue;
					}

					if (pair.Value.m_activate == false)
					{
						return false;
					}

					if (pair.Value.IsMaxLevel() == false)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Appends to the caller's list without clearing it; adds enabled jewels whose grade lies
		/// in [minGrade, maxGrade] and that are not both active and at max level, so inactive
		/// jewels of those grades are included.
		/// </summary>
		public void GetNoMaxLevelJewelryAtGrade(byte minGrade, byte maxGrade, List<JewelryInfo> outJewelryInfoList)
		{
			lock (m_asyncObject)
			{
				foreach (KeyValuePair<short, JewelryInfo> pair in m_jewelryMap)
				{
					// 유효 상품이 아니라면...
					if (pair.Value.m_jewelryData.m_enable == false)
					{
						continue;
					}

					// 다른 레어리티의 보석이라면...
					if (pair.Value.m_jewelryData.m_grade < minGrade)
					{
						continue;
					}

					// 다른 레어리티의 보석이라면...
					if (pair.Value.m_jewelryData.m_grade > maxGrade)
					{
						continue;
					}

					if (pair.Value.m_activate && pair.Value.IsMaxLevel())
					{
						continue;
					}

					outJewelryInfoList.Add(pair.Value);
				}
			}
		}

		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				packet.Write(m_inventoryCount);
				packet.Write((short)m_jewelryMap.Count);

				foreach (KeyValuePair<short, JewelryInfo> pair in m_jewelryMap)
				{
					pair.Value.WriteToPacket(packet);
				}

				packet.Write(m_jewelrySlot);
			}
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				// Read order mirrors WriteToPacket: inventory size, short count, jewels, then the
				// slot set.
				m_inventoryCount = packet.ReadInt16();

				m_jewelryMap.Clear();

				short jewelryCount = packet.ReadInt16();
				for (short i = 0; i < jewelryCount; ++i)
				{
					// The jewel ID in the packet picks the catalogue entry, which then supplies
					// the map key.
					JewelryInfo jewelryInfo = new JewelryInfo(null);
					jewelryInfo.ReadFromPacket(packet);

					m_jewelryMap.Add(jewelryInfo.m_jewelryData.m_jewelry, jewelryInfo);
				}

				packet.Read(m_jewelrySlot);
			}
		}

		#endregion

		public Jewelrys()
		{
			m_asyncObject = new object();

			// Capacity is sized to the catalogue so every entry fits without the map growing.
			m_jewelryMap = new Dictionary<short, JewelryInfo>(ServerData.Instance.m_jewelrysData.m_jewelryDataMap.Count);
			m_jewelrySlot = new JewelrySlot();

			m_inventoryCount = m_maxInventoryCount;

			// 보석 구성품을 생성합니다.
			foreach (KeyValuePair<short, JewelryData> pair in ServerData.Instance.m_jewelrysData.m_jewelryDataMap)
			{
				JewelryInfo jewelry = new JewelryInfo(pair.Value);
				m_jewelryMap.Add(pair.Value.m_jewelry, jewelry);
			}
		}
	}
}
