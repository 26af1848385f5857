/*
 * Holds three equip positions of jewel IDs, of which only the first m_slotCount accept jewels
 * through SetSlot; -1 marks an empty position. SetSlot writes one usable position and clears any
 * other position holding the same ID, so a jewel placed through it sits in one position only. The
 * usable count starts at 1 and grows through IncreaseSlot or SetSlotCount, priced by
 * GetIncreaseSlotCost. The packet holds the count byte followed by all three IDs, including
 * positions beyond the count.
 */
using System.Collections.Generic;
using VallaDor;

namespace Server
{
	/// <summary>
	/// 보석 슬롯
	/// </summary>
	public class JewelrySlot : IPacketSerialize
	{
		#region 멤버 변수

		private object m_asyncObject;

		public const int m_maxSlotCount = 3;						// 최대 슬롯 갯수
		public byte m_slotCount					{ get; protected set; }					// 슬롯 갯수
		public List<short> m_jewelrySlot		{ get; protected set; }					// 사용할 보석들

		protected bool m_changeProperty;				// 속성이 변경되었는지 여부

		#endregion

		public JewelrySlot()
		{
			m_asyncObject = new object();

			// One usable position at start, and all three positions empty.
			m_slotCount = 1;
			m_changeProperty = false;

			m_jewelrySlot = new List<short>(m_maxSlotCount);
			for (int i = 0; i < m_maxSlotCount; ++i)
			{
				m_jewelrySlot.Add(-1);
			}
		}

		public void Init()
		{
			lock (m_asyncObject)
			{
				for (int i = 0; i < m_maxSlotCount; ++i)
				{
					m_jewelrySlot[i] = -1;
				}

				m_slotCount = 1;
				m_changeProperty = false;
			}
		}

		public void SetSlotCount(byte slotCount)
		{
			// Counts above 3 are ignored; 0 is accepted, after which SetSlot refuses every
			// position.
			if (slotCount > m_maxSlotCount)
			{
				return;
			}

			lock (m_asyncObject)
			{
				m_slotCount = slotCount;
				m_changeProperty = true;
			}
		}

		public bool SetSlot(byte slot, short jewelryID)
		{
			// Positions at or beyond the usable count are rejected.
			if (slot >= m_slotCount)
			{
				return false;
			}

			lock (m_asyncObject)
			{
				// Example: count 2 and positions [5, -1, -1]; SetSlot(1, 5) writes 5 to position 1
				// and clears position 0, giving [-1, 5, -1].
				for (int i = 0; i < m_maxSlotCount; ++i)
				{
					// 선택한 슬롯인 경우...
					if (i == slot)
					{
						m_jewelrySlot[i] = jewelryID;
					}
					// 선택한 슬롯 번호가 아닌데 같은 보석이 들어 있을 경우...
					else if (m_jewelrySlot[i] == jewelryID)
					{
						m_jewelrySlot[i] = -1;
					}
				}

				m_changeProperty = true;
			}

			return true;
		}

		public bool IncreaseSlot()
		{
			if (IsFull())
			{
				return false;
			}

			lock (m_asyncObject)
			{
				++m_slotCount;
			}

			return true;
		}

		public bool IsFull()
		{
			if (m_slotCount >= m_maxSlotCount)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// One usable position costs 49 to extend, two cost 149, and a full set of 3 or any other
		/// count returns 999999.
		/// </summary>
		public int GetIncreaseSlotCost()
		{
			// 슬롯이 1개인 경우...
			if (m_slotCount == 1)
			{
				return 49;
			}
			// 슬롯이 2개인 경우...
			else if (m_slotCount == 2)
			{
				return 149;
			}

			return 999999;
		}

		/// <summary>
		/// Checks all three positions, including ones beyond the usable count; passing -1 returns
		/// true whenever a position is empty.
		/// </summary>
		public bool IsExist(short jewelryID)
		{
			for (int i = 0; i < m_maxSlotCount; ++i)
			{
				if (m_jewelrySlot[i] == jewelryID)
				{
					return true;
				}
			}

			return false;
		}

		public void Remove(short jewelryID)
		{
			for (int i = 0; i < m_maxSlotCount; ++i)
			{
				if (m_jewelrySlot[i] == jewelryID)
				{
					// Clears through SetSlot, which refuses positions at or beyond the usable
					// count, so a match there stays in place; only the first match is cleared.
					SetSlot((byte)i, -1);
					break;
				}
			}
		}

		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				packet.Write(m_slotCount);

				for (int i = 0; i < m_maxSlotCount; ++i)
				{
					packet.Write(m_jewelrySlot[i]);
				}
			}
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				m_slotCount = packet.ReadByte();

				for (int i = 0; i < m_maxSlotCount; ++i)
				{
					m_jewelrySlot[i] = packet.ReadInt16();
				}
			}
		}
	}
}
