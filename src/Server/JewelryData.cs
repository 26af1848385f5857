/*
 * Describes one jewel type in the catalogue: ID, name, description, grade, enabled flag,
 * timed-sale settings, draw probability and the display type inherited from Display. A jewel is
 * built with only its ID and later filled by SetInfo or ReadFromPacket under the instance lock.
 * The packet carries ID, name, grade, enabled flag, the three timed-sale fields and the display
 * type in that order; description and probability are not sent, so a copy read from a packet keeps
 * a null description and the constructor's 0.2 probability.
 */
using System;
using VallaDor;

namespace Server
{
	/// <summary>
	/// 보석 구성품 데이터
	/// </summary>
	public class JewelryData : Display, IPacketSerialize
	{
		#region 멤버 변수

		private object m_asyncObject;

		public short m_jewelry					{ get; protected set; }				// 보석
		public string m_name					{ get; protected set; }				// 보석 이름
		public string m_description				{ get; protected set; }				// 보석 설명
		public byte m_grade						{ get; protected set; }				// 보석 등급
		public bool m_enable					{ get; protected set; }				// 유효 여부
		public bool m_limitedSale				{ get; protected set; }				// 시한부 판매 여부
		public DateTime m_limitedSaleDateTime	{ get; protected set; }				// 시한부 판매 종료 시간
		public int m_limitedSaleCashPrice		{ get; protected set; }				// 시한부 판매 가격
		public double m_probability				{ get; protected set; }				// 뽑기 확률

		#endregion

		/// <summary>
		/// Until SetInfo runs, the jewel is grade 0, disabled and not on timed sale, with an end
		/// time of DateTime.MinValue and a price of 1000; name and description stay null.
		/// </summary>
		public JewelryData(short jewelryID)
		{
			m_jewelry = jewelryID;
			m_asyncObject = new object();
			m_grade = 0;
			m_enable = false;
			m_probability = 0.2;

			m_limitedSale = false;
			m_limitedSaleDateTime = DateTime.MinValue;
			m_limitedSaleCashPrice = 1000;
		}

		public void SetInfo(string name, string description, byte grade, bool enable, bool limitedSale, DateTime limitedSaleDateTime, int limitedSaleCashPrice, DisplayType displayType)
		{
			lock (m_asyncObject)
			{
				m_name = name;
				m_description = description;
				m_grade = grade;
				m_enable = enable;

				m_limitedSale = limitedSale;
				m_limitedSaleDateTime = limitedSaleDateTime;
				m_limitedSaleCashPrice = limitedSaleCashPrice;
				m_displayType = displayType;
			}
		}

		/// <summary>
		/// Grade 5 or above counts as top grade; the level-up cost table in JewelryInfo has rows
		/// for grades 0 to 5.
		/// </summary>
		public bool IsMaxGrade()
		{
			if (m_grade >= 5)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// True only while the sale flag is set and the end time is not before
		/// ServerData.GetTime(); an end time equal to now still counts.
		/// </summary>
		public bool IsLimitedSale()
		{
			if (m_limitedSale == false)
			{
				return false;
			}

			if (m_limitedSaleDateTime < ServerData.GetTime())
			{
				return false;
			}

			return true;
		}

		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				// Field order here must match ReadFromPacket exactly, since the packet carries no
				// field tags.
				packet.Write(m_jewelry);
				packet.Write(m_name);
				packet.Write(m_grade);
				packet.Write(m_enable);
				packet.Write(m_limitedSale);
				packet.Write(m_limitedSaleDateTime);
				packet.Write(m_limitedSaleCashPrice);
				packet.Write((byte)m_displayType);
			}
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				m_jewelry = packet.ReadInt16();
				m_name = packet.ReadString();
				m_grade = packet.ReadByte();
				m_enable = packet.ReadBoolean();
				m_limitedSale = packet.ReadBoolean();
				m_limitedSaleDateTime = packet.ReadDateTime();
				m_limitedSaleCashPrice = packet.ReadInt32();
				m_displayType = (DisplayType)packet.ReadByte();
			}
		}
	}
}
