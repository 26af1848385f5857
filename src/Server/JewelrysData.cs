/*
 * Holds the jewel catalogue keyed by jewel ID, plus the fixed prices of a jewel draw.
 * ReadFromPacket rebuilds the map from a short count and that many JewelryData entries, and
 * JewelryInfo and Jewelrys look entries up through ServerData.Instance.
 */
using System.Collections.Generic;
using VallaDor;

namespace Server
{
	/// <summary>
	/// 보석 구성품 리스트
	/// </summary>
	public class JewelrysData : IPacketSerialize
	{
		#region 멤버 변수

		public Dictionary<short, JewelryData> m_jewelryDataMap { get; protected set; }		// 보석 구성품 테이블 (key - 보석 ID, value - 보석 정보)

		#endregion

		public JewelrysData()
		{
			m_jewelryDataMap = new Dictionary<short, JewelryData>();
		}

		public JewelryData GetJewelryData(short JewelryID)
		{
			JewelryData jewelry;

			if (m_jewelryDataMap.TryGetValue(JewelryID, out jewelry) == false)
			{
				return null;
			}

			return jewelry;
		}

		static public int GetGambleCoinCost()
		{
			return 7000;
		}

		/// <summary>
		/// A retry draw costs 20 cash, a first draw 25.
		/// </summary>
		static public int GetGambleCashCost(bool isRetry)
		{
			if (isRetry)
			{
				return 20;
			}

			return 25;
		}

		public void WriteToPacket(SendPacket packet)
		{
			packet.Write((short)m_jewelryDataMap.Count);

			foreach (KeyValuePair<short, JewelryData> pair in m_jewelryDataMap)
			{
				pair.Value.WriteToPacket(packet);
			}
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			m_jewelryDataMap.Clear();

			short jewelryDataCount = packet.ReadInt16();
			for (short i = 0; i < jewelryDataCount; ++i)
			{
				// The placeholder ID 0 is replaced by the ID read from the packet; a repeated ID
				// makes Add throw.
				JewelryData jewelryData = new JewelryData(0);
				jewelryData.ReadFromPacket(packet);

				m_jewelryDataMap.Add(jewelryData.m_jewelry, jewelryData);
			}
		}
	}
}
