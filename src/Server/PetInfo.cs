/*
 * Tracks one player's copy of a pet: its level, activation flag and time, and a change flag, tied
 * to the PetData that gives its grade. Static tables give the level-up coin cost by grade and
 * level and the mix cost in coins or cash by grade. Each cost getter returns 999999999 when the
 * entry is -1 or the lookup throws. Activate, Remove, IncreaseLevel and SetLevel raise the change
 * flag, while Init and SetInfo do not. Packets carry the pet type, level, activation flag and
 * time, and the PetData is looked up again through ServerData on read.
 */
using System;

using VallaDor;

namespace Server
{
	public class PetInfo : IPacketSerialize
	{
		public PetInfo(PetData petData)
		{
			m_petData = petData;
			Init();
		}

		/// <summary>
		/// Rows are grades 0 to 5 and columns are levels 0 to 10; row 0 and column 0 hold -1. For
		/// example, a grade 2 pet at level 3 reads 3100 coins.
		/// </summary>
		public static int[,] m_levelUpCoinCost = new int[,]
		{
			//1～10ペットレベル.
			{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1}, //NULL
			{-1, 600, 1100, 1900, 2800, 3700, 4800, 5900, 7000, 8200, 9400}, //ノーマル.
			{-1, 1700, 2400, 3100, 4900, 5800, 6700, 7900, 9200, 10500, 11900}, //ハイ.
			{-1, 3800, 5100, 6400, 7800, 9200, 10700, 12200, 13800, 15400, 17100}, //SuperA.
			{-1, 8600, 10400, 12200, 14100, 16000, 18100, 20200, 22400, 24600, 27100}, //SuperB.
			{-1, 14800, 16900, 19000, 21200, 23400, 25700, 28000, 30400, 32800, 35300}, //SuperEX.
		};

		// コイン素材ペットのミックスの金額.
		public static int[] m_mixCoinCost = new int[]
		{
			-1, //NULL
			3000, //ノーマル.
			6000, //ハイ.
			9000, //SuperA.
			16000, //SuperB.
		};

		// キャッシュ素材ペットのミックスの金額.
		public static int[] m_mixCashCost = new int[]
		{
			-1, //NULL
			3, //ノーマル.
			6, //ハイ.
			9, //SuperA.
			16, //SuperB.
		};

		/// <summary>
		/// Guards the instance fields; the static cost tables are not covered by it.
		/// </summary>
		private object m_asyncObject = new object();

		/// <summary>
		/// レベル.
		/// </summary>
		public byte m_level
		{
			get;
			protected set;
		}

		/// <summary>
		/// 有効/無効.
		/// </summary>
		public bool m_activate
		{
			get;
			protected set;
		}

		/// <summary>
		/// 有効/無効にした日.
		/// </summary>
		public System.DateTime m_activateDateTime
		{
			get;
			protected set;
		}

		/// <summary>
		/// 持ってるペットのデータ.
		/// </summary>
		public PetData m_petData
		{
			get;
			protected set;
		}

		/// <summary>
		/// 情報が更新されたか.
		/// </summary>
		public bool m_changeProperty
		{
			get;
			protected set;
		}

		/// <summary>
		/// 初期化を行います.
		/// </summary>
		public void Init()
		{
			// Sets level 1, inactive and MinValue time, and leaves the change flag clear.
			lock (m_asyncObject)
			{
				//ペット.
				m_level = 1;
				m_activate = false;
				m_activateDateTime = System.DateTime.MinValue;
				m_changeProperty = false;
			}
		}

		/// <summary>
		/// ペットを有効にします.
		/// </summary>
		public bool Activate()
		{
			lock (m_asyncObject)
			{
				// A pet that is already active stays unchanged and returns false, so the first
				// activation time is kept.
				if (m_activate)
					return false;

				m_activate = true;
				m_activateDateTime = ServerData.GetTime();
				m_changeProperty = true;
			}

			return true;
		}

		/// <summary>
		/// ペットを削除をします.
		/// </summary>
		public void Remove()
		{
			lock (m_asyncObject)
			{
				// Returns the pet to its Init state but raises the change flag so the removal is
				// noticed.
				m_level = 1;
				m_activate = false;
				m_activateDateTime = System.DateTime.MinValue;
				m_changeProperty = true;
			}
		}

		/// <summary>
		/// レベルなどの情報を設定します.
		/// </summary>
		public void SetInfo(byte level, bool activate, System.DateTime activateDateTime)
		{
			// Any level is accepted here, with none of the range checks SetLevel applies, and the
			// change flag is left alone.
			lock (m_asyncObject)
			{
				m_level = level;
				m_activate = activate;
				m_activateDateTime = activateDateTime;
			}
		}

		/// <summary>
		/// レベルアップに必要なお金を取得します.
		/// </summary>
		public int GetCoinForLevelUp()
		{
			try
			{
				// A grade above 5 or a level above 10 throws out of range, and a null m_petData
				// throws too; the bare catch turns each into 999999999, the same value a -1 entry
				// gives.
				int cost = m_levelUpCoinCost[m_petData.m_grade, m_level];
				if (cost < 0)
					return 999999999;
				return cost;
			}
			catch
			{
				return 999999999;
			}
		}

		/// <summary>
		/// 指定ペットのミックスに必要なお金を取得します.
		/// </summary>
		public int GetCoinForMix()
		{
			try
			{
				// This array has indices 0 to 4, so a grade 5 pet falls into the catch and gets
				// 999999999; grade 3 gives 9000.
				int cost = m_mixCoinCost[m_petData.m_grade];
				if (cost < 0)
					return 999999999;
				return cost;
			}
			catch
			{
				return 999999999;
			}
		}

		/// <summary>
		/// 指定ペットのミックスに必要な課金通貨を取得します.
		/// </summary>
		public int GetCashForMix()
		{
			try
			{
				// Uses the same grade index as the coin table: grade 1 costs 3 cash and grade 4
				// costs 16.
				int cost = m_mixCashCost[m_petData.m_grade];
				if (cost < 0)
					return 999999999;
				return cost;
			}
			catch
			{
				return 999999999;
			}
		}

		/// <summary>
		/// レベルを１上げます.
		/// </summary>
		public bool IncreaseLevel()
		{
			// The maximum check runs before the lock, and the level then rises by exactly one.
			if (IsMaxLevel())
				return false;

			lock (m_asyncObject)
			{
				m_level++;
				m_changeProperty = true;
			}

			return true;
		}

		public bool SetLevel(byte level)
		{
			// Only levels 1 to 9 are accepted, so level 10 can be reached through IncreaseLevel or
			// SetInfo but not through this method.
			if (level == 0 || level >= 10)
				return false;

			lock (m_asyncObject)
			{
				m_level = level;
				m_changeProperty = true;
			}

			return true;
		}


		/// <summary>
		/// ペットが有効になっているか.
		/// </summary>
		public bool IsActivate()
		{
			return m_activate;
		}

		/// <summary>
		/// 最高レベルか.
		/// </summary>
		public bool IsMaxLevel()
		{
			// Level 10 matches the last column of m_levelUpCoinCost.
			if (m_level >= 10)
				return true;
			return false;
		}

		/// <summary>
		/// 最高グレードに達しているか.
		/// </summary>
		public bool IsMaxGrade()
		{
			return m_petData.IsMaxGrade();
		}

		/// <summary>
		/// パケットに書き込みます.
		/// </summary>
		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				packet.Write(m_petData.m_pet);
				packet.Write(m_level);
				packet.Write(m_activate);
				packet.Write(m_activateDateTime);
			}
		}

		/// <summary>
		/// パケットから読み込みます.
		/// </summary>
		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				short petType = packet.ReadInt16();
				// m_petData becomes null when the type has no entry in ServerData's PetsData.
				m_petData = ServerData.Instance.m_petsData.GetPetData(petType);
				m_level = packet.ReadByte();
				m_activate = packet.ReadBoolean();
				m_activateDateTime = packet.ReadDateTime();
			}
		}
	}
}
