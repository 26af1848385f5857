/*
 * Describes one pet kind: its type id, name, grade, enable flag, a limited-sale flag with end time
 * and cash price, a spawn probability, and a display type that belongs to the Display base class.
 * The constructor sets defaults (grade 0, probability 0.2, sale price 1000). SetInfo overwrites
 * every field except the type and probability, and the packet methods carry that same set plus the
 * type. IsMaxGrade treats grade 5 and above as the top, and IsLimitedSale needs both the flag and
 * an end time that ServerData.GetTime() has not passed.
 */
using System;


using VallaDor;

namespace Server
{
	public class PetData : Display, IPacketSerialize
	{
		private object m_asyncObject = new object();

		public PetData(short petType)
		{
			m_pet = petType;
			m_grade = 0;
			// Neither SetInfo nor the packet methods touch the probability, so within this class
			// every instance keeps 0.2, including those built by PetsData.ReadFromPacket.
			m_probability = 0.2;
			m_limitedSale = false;
			m_limitedSaleDateTime = DateTime.MinValue;
			m_limitedSaleCashPrice = 1000;
		}

		/// <summary>
		/// ペットの種類.
		/// </summary>
		public short m_pet
		{
			get;
			protected set;
		}

		/// <summary>
		/// 名前.
		/// </summary>
		public string m_name
		{
			get;
			protected set;
		}

		/// <summary>
		/// グレード.
		/// </summary>
		public byte m_grade
		{
			get;
			protected set;
		}

		/// <summary>
		/// 有効状態.
		/// </summary>
		public bool m_enable
		{
			get;
			protected set;
		}

		/// <summary>
		/// 期間限定エササリー.
		/// </summary>
		public bool m_limitedSale
		{
			get;
			protected set;
		}

		/// <summary>
		/// 期間限定の終了時間.
		/// </summary>
		public DateTime m_limitedSaleDateTime
		{
			get;
			protected set;
		}

		/// <summary>
		/// 期間限定アイテムの値段(円).
		/// </summary>
		public int m_limitedSaleCashPrice
		{
			get;
			protected set;
		}

		/// <summary>
		/// 出現確率.
		/// </summary>
		public double m_probability
		{
			get;
			protected set;
		}

		/// <summary>
		/// 情報の設定を行います.
		/// </summary>
		public void SetInfo(bool enable, string name, byte grade, bool limitedSale, DateTime limitedSaleDateTime, int limitedSaleCashPrice, DisplayType displayType)
		{
			// The display type assigned here is a member of the Display base class.
			lock (m_asyncObject)
			{
				m_enable = enable;
				m_name = name;
				m_grade = grade;
				m_limitedSale = limitedSale;
				m_limitedSaleDateTime = limitedSaleDateTime;
				m_limitedSaleCashPrice = limitedSaleCashPrice;
				m_displayType = displayType;
			}
		}

		/// <summary>
		/// 最大レベルに達しているか.
		/// </summary>
		public bool IsMaxGrade()
		{
			// Grade 5 is also the last row of PetInfo.m_levelUpCoinCost.
			if(m_grade >= 5)
				return true;
			return false;
		}

		/// <summary>
		/// 期間限定の値段が有効か.
		/// </summary>
		public bool IsLimitedSale()
		{
			if (m_limitedSale == false)
				return false;
			// The sale still counts at exactly its end time; only an end time strictly earlier
			// than now returns false.
			if (m_limitedSaleDateTime < ServerData.GetTime())
				return false;

			//期間限定アイテム.
			return true;
		}

		/// <summary>
		/// パケットに書き込みます.
		/// </summary>
		public void WriteToPacket(SendPacket packet)
		{
			// The write order (type, enable, name, grade, sale flag, end time, price, display
			// byte) is what ReadFromPacket expects.
			lock (m_asyncObject)
			{
				packet.Write(m_pet);
				packet.Write(m_enable);
				packet.Write(m_name);
				packet.Write(m_grade);
				packet.Write(m_limitedSale);
				packet.Write(m_limitedSaleDateTime);
				packet.Write(m_limitedSaleCashPrice);
				packet.Write((byte)m_displayType);
			}
		}

		/// <summary>
		/// パケットから読み込みます.
		/// </summary>
		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				m_pet = packet.ReadInt16();
				m_enable = packet.ReadBoolean();
				m_name = packet.ReadString();
				m_grade = packet.ReadByte();
				m_limitedSale = packet.ReadBoolean();
				m_limitedSaleDateTime = packet.ReadDateTime();
				m_limitedSaleCashPrice = packet.ReadInt32();
				// The display type travels as one byte and is cast back without range checks.
				m_displayType = (DisplayType)packet.ReadByte();
			}
		}
	}
}
