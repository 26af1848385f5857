/*
 * Tracks one player's progress on one mission: the MissionData it points to, an action count, the
 * time of the last action and a change flag. Init clears progress without raising the flag, while
 * Reset clears it and raises it. IsComplete compares the count with the definition's
 * conditionCount. Packets carry only the mission id, the count and the time, and ReadFromPacket
 * finds the definition again through ServerData's MissionsData, so it is null for an id with no
 * definition.
 */
using System;

using VallaDor;

namespace Server
{
	public class MissionInfo : IPacketSerialize
	{
		private object m_asyncObject = new object();

		public MissionInfo(MissionData missionData)
		{
			m_missionData = missionData;
			Init();
		}

		/// <summary>
		/// ミッションデータ.
		/// </summary>
		public MissionData m_missionData
		{
			get;
			protected set;
		}

		/// <summary>
		/// アクションの数.
		/// </summary>
		public int m_actionCount
		{
			get;
			protected set;
		}

		/// <summary>
		/// 最後にアクションを行った時間.
		/// </summary>
		public System.DateTime m_lastActionTime
		{
			get;
			protected set;
		}

		/// <summary>
		/// ミッションの情報が変化したか.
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
			// The last-action time starts at the current server time, not at MinValue.
			lock (m_asyncObject)
			{
				m_lastActionTime = ServerData.GetTime();
				m_actionCount = 0;
				m_changeProperty = false;
			}
		}

		/// <summary>
		/// ミッション情報をリセットします.
		/// 変化フラグは立ったままになります.
		/// </summary>
		public void Reset()
		{
			// Unlike Init, this leaves the change flag set so the cleared progress is noticed.
			lock (m_asyncObject)
			{
				//リセットまでのチェック用のために、毎回時間を項目を初期化する.
				m_lastActionTime = ServerData.GetTime();
				m_actionCount = 0;
				m_changeProperty = true;
			}
		}

		/// <summary>
		/// 情報を設定します.
		/// </summary>
		public void SetInfo(int count, System.DateTime lastActionTime)
		{
			// The change flag is left as it was.
			lock (m_asyncObject)
			{
				m_actionCount = count;
				m_lastActionTime = lastActionTime;
			}
		}

		/// <summary>
		/// ミッションの条件回数を完了しているか.
		/// </summary>
		public bool IsComplete()
		{
			// With conditionCount 3, counts of 3 and above pass; with conditionCount 0, a fresh
			// record already counts as complete.
			if (m_actionCount >= m_missionData.m_conditionCount)
				return true;
			return false;
		}

		/// <summary>
		/// パケットに書き込みます.
		/// </summary>
		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				packet.Write(m_missionData.m_id);
				packet.Write(m_actionCount);
				packet.Write(m_lastActionTime);
			}
		}

		/// <summary>
		/// パケットから読み込みます.
		/// </summary>
		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				short missionID = packet.ReadInt16();
				m_missionData = ServerData.Instance.m_missionsData.GetMissionData(missionID);
				m_actionCount = packet.ReadInt32();
				m_lastActionTime = packet.ReadDateTime();
			}
		}
	}
}
