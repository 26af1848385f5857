/*
 * Stores a user's result from last week's ranking: the top three users' GUIDs, when the result was
 * updated and when the user saw it, how many users they beat and their own rank. IsSaw compares
 * the two times, and GetTakePresentPoint turns rank and win count into a present point total. The
 * packet writes all three GUIDs, both times, the win count and the rank in that order.
 */
using System;
using VallaDor;

namespace Server
{
	public class LastWeekRankInfo : IPacketSerialize
	{
		#region 멤버 변수

		public object m_asyncObject;
		public const int m_maxRankUserCount = 3;		// 랭킹 유저 최대수

		public Guid[] m_rankUserGuid		{ get; protected set; }
		public DateTime m_sawDateTime		{ get; protected set; }					// 본 시간
		public DateTime m_updateDateTime	{ get; protected set; }					// 갱신된 시간
		public int m_winUserCount			{ get; protected set; }					// 이긴 유저수
		public int m_myRank					{ get; protected set; }					// 1,2,3,4

		#endregion


		public LastWeekRankInfo()
		{
			m_asyncObject = new object();
			m_rankUserGuid = new Guid[m_maxRankUserCount];

			Init();
		}

		public void Init()
		{
			lock (m_asyncObject)
			{
				for (int i = 0; i < m_maxRankUserCount; ++i)
				{
					m_rankUserGuid[i] = Guid.Empty;
				}

				m_sawDateTime = DateTime.MinValue;
				m_updateDateTime = DateTime.MinValue;

				m_winUserCount = 0;
				// After Init the rank is 1 and both times are DateTime.MinValue, so IsSaw is
				// false.
				m_myRank = 1;
			}
		}

		/// <summary>
		/// 1,2,3,4 등이 이미 본 랭킹인지...
		/// </summary>
		/// <returns></returns>
		public bool IsSaw()
		{
			// Strictly later only; equal times count as not seen.
			if (m_sawDateTime > m_updateDateTime)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 랭킹 등수에 따른 선물 포인트 반환
		/// </summary>
		/// <returns></returns>
		public int GetTakePresentPoint()
		{
			int point = 0;

			if (m_myRank == 1)
			{
				point += 3000;
			}
			else if (m_myRank == 2)
			{
				point += 2000;
			}
			else if (m_myRank == 3)
			{
				point += 1000;
			}

			// Example: rank 2 with 15 wins gives 2000 + 300 = 2300; rank 4 with 10 wins gives only
			// 200.
			point += m_winUserCount * 20;

			return point;
		}

		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				for (int i = 0; i < m_maxRankUserCount; ++i)
				{
					packet.Write(m_rankUserGuid[i]);
				}

				packet.Write(m_sawDateTime);
				packet.Write(m_updateDateTime);

				packet.Write(m_winUserCount);
				packet.Write(m_myRank);
			}
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				for (int i = 0; i < m_maxRankUserCount; ++i)
				{
					m_rankUserGuid[i] = packet.ReadGuid();
				}

				m_sawDateTime = packet.ReadDateTime();
				m_updateDateTime = packet.ReadDateTime();

				m_winUserCount = packet.ReadInt32();
				m_myRank = packet.ReadInt32();
			}
		}
	}
}
