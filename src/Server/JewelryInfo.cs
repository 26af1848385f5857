/*
 * Tracks a player's state for one catalogue jewel: its level, whether it is activated and a change
 * flag. Activate must succeed before IncreaseLevel can raise the level, one step at a time from 1
 * up to m_maxLevel. Activate, IncreaseLevel and Reset set the change flag, Init clears it and
 * SetInfo leaves it alone. Coin and cash costs come from static tables indexed by the jewel's
 * catalogue grade, and ReadFromPacket resolves the jewel ID back to its catalogue entry through
 * ServerData.Instance.
 */
using VallaDor;

namespace Server
{
	/// <summary>
	/// 보석 구성품
	/// </summary>
	public class JewelryInfo : IPacketSerialize
	{
		#region 멤버 변수

		private object m_asyncObject;

		public const byte m_maxLevel = 10;				// 최대 레벨
		public byte m_level						{ get; protected set; }				// 레벨
		public bool m_activate					{ get; protected set; }				// 활성 여부
		public JewelryData m_jewelryData		{ get; protected set; }				// 보석

		public bool m_changeProperty			{ get; protected set; }				// 속성이 변경되었는지 여부

		// 보석 레벨업 코인 비용
		public static int[,] m_levelUpCoinCost = new int[, ] {
																{-1	, -1	, -1	, -1	, -1	, -1	, -1	, -1	, -1	, -1	, -1},
																{-1	, 900	, 1400	, 2200	, 3100	, 4000	, 5100	, 6200	, 7300	, 8500	, 9700},
																{-1	, 2200	, 2900	, 3600	, 5400	, 6300	, 7200	, 8400	, 9700	, 11000	, 12400},
																{-1	, 4500	, 5800	, 7100	, 8500	, 9900	, 11400	, 12900	, 14500	, 16100	, 17800},
																{-1	, 9500	, 11300	, 13100	, 15000	, 16900	, 19000	, 21100	, 23300	, 25500	, 28000},
																{-1	, 15900	, 18000	, 20100	, 22300	, 24500	, 26800	, 29100	, 31500	, 33900	, 36400},
															};

		/// <summary>
		/// Indexed by grade, so grades 0 to 4 have entries and grade 0 holds -1; grade 3 costs
		/// 11000 coins to mix.
		/// </summary>
		public static int[] m_mixCoinCost = new int[] { -1, 5000, 8000, 11000, 18000 };

		/// <summary>
		/// Same grade indexing as the coin table; grade 3 costs 11 cash.
		/// </summary>
		public static int[] m_mixCashCost = new int[] { -1, 5, 8, 11, 18 };

		#endregion

		public JewelryInfo(JewelryData JewelryData)
		{
			m_asyncObject = new object();
			m_jewelryData = JewelryData;

			// A new jewel starts at level 1, inactive, with the change flag clear.
			Init();
		}

		public void Init()
		{
			lock (m_asyncObject)
			{
				m_level = 1;
				m_activate = false;
				m_changeProperty = false;
			}
		}

		/// <summary>
		/// Same values as Init, but marks the change flag so the reset is seen as a change.
		/// </summary>
		public void Reset()
		{
			lock (m_asyncObject)
			{
				m_level = 1;
				m_activate = false;
				m_changeProperty = true;
			}
		}

		/// <summary>
		/// Returns false if already active, so activation succeeds once per Init or Reset.
		/// </summary>
		public bool Activate()
		{
			lock (m_asyncObject)
			{
				if (m_activate)
				{
					return false;
				}

				m_activate = true;
				m_changeProperty = true;
			}

			return true;
		}

		public bool IncreaseLevel()
		{
			lock (m_asyncObject)
			{
				// 비활성 상태라면...
				if (m_activate == false)
				{
					return false;
				}

				// 최대 레벨 상태라면...
				if (m_level >= m_maxLevel)
				{
					return false;
				}

				m_level += 1;
				m_changeProperty = true;
			}

			return true;
		}

		public bool IsActivate()
		{
			return m_activate;
		}

		/// <summary>
		/// An inactive jewel never counts as max level, even if its level is 10.
		/// </summary>
		public bool IsMaxLevel()
		{
			if (m_activate == false)
			{
				return false;
			}

			if (m_level < m_maxLevel)
			{
				return false;
			}

			return true;
		}

		public int GetCoinForLevelUp()
		{
			try
			{
				// The table's rows are grades 0 to 5 and its columns levels 0 to 10, so a grade 2
				// jewel at level 3 costs 3600; row 0 and column 0 hold -1.
				int coin = m_levelUpCoinCost[m_jewelryData.m_grade, m_level];
				if (coin < 0)
				{
					// A -1 entry becomes the sentinel 999999999.
					return 999999999;
				}

				return coin;
			}
			catch
			{
				// Any exception, such as a grade above 5 indexing past the table or a null
				// m_jewelryData, also yields 999999999.
				return 999999999;
			}
		}

		public int GetCoinForMix()
		{
			try
			{
				// Grade 5 is past the end of this table, so it lands in the catch and yields
				// 999999999.
				int coin = m_mixCoinCost[m_jewelryData.m_grade];
				if (coin < 0)
				{
					return 999999999;
				}

				return coin;
			}
			catch
			{
				return 999999999;
			}
		}

		public int GetCashForMix()
		{
			try
			{
				int cash = m_mixCashCost[m_jewelryData.m_grade];
				if (cash < 0)
				{
					return 999999999;
				}

				return cash;
			}
			catch
			{
				return 999999999;
			}
		}

		/// <summary>
		/// Assigns level and activation as given, with no range check and without touching the
		/// change flag.
		/// </summary>
		public void SetInfo(byte level, bool activate)
		{
			lock (m_asyncObject)
			{
				m_level = level;
				m_activate = activate;
			}
		}

		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				packet.Write(m_jewelryData.m_jewelry);
				packet.Write(m_level);
				packet.Write(m_activate);
			}
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				short JewelryID = packet.ReadInt16();
				// GetJewelryData returns null for an ID not in the catalogue, leaving
				// m_jewelryData null.
				m_jewelryData = ServerData.Instance.m_jewelrysData.GetJewelryData(JewelryID);
				m_level = packet.ReadByte();
				m_activate = packet.ReadBoolean();
			}
		}
	}
}
