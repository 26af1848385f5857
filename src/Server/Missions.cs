/*
 * Holds a player's MissionInfo for each mission id. The constructor builds one entry for every
 * definition in ServerData's MissionsData. Queries cover completion of a given id, two fixed
 * tutorial ids, whether an unfinished mission with a given condition exists, and whether an
 * attendance reward is due today. ReadFromPacket replaces the whole map with the packet's contents
 * and drops entries whose id has no definition.
 */
using System.Collections.Generic;
using System;


using VallaDor;

namespace Server
{
	public class Missions : IPacketSerialize
	{
		public Missions()
		{
			m_missionMap = new Dictionary<short, MissionInfo>(ServerData.Instance.m_missionsData.m_missionDataMap.Count);
			foreach (KeyValuePair<short, MissionData> pair in ServerData.Instance.m_missionsData.m_missionDataMap)
			{
				m_missionMap.Add(pair.Key, new MissionInfo(pair.Value));
			}
		}

		/// <summary>
		/// ミッション情報のマップ.
		/// </summary>
		public Dictionary<short, MissionInfo> m_missionMap
		{
			get;
			protected set;
		}

		/// <summary>
		/// 初期化を行います.
		/// </summary>
		public void Init()
		{
			foreach (KeyValuePair<short, MissionInfo> pair in m_missionMap)
			{
				pair.Value.Init();
			}
		}

		/// <summary>
		/// ミッションのキャラクター情報を取得します.
		/// </summary>
		public MissionInfo GetMissionInfo(short missionID)
		{
			MissionInfo info;
			if (m_missionMap.TryGetValue(missionID, out info) == false)
			{
				return null;
			}
			return info;
		}

		/// <summary>
		/// 指定したミッションをクリアしているか.
		/// </summary>
		public bool IsCompleteMission(short missionID)
		{
			MissionInfo missionInfo = GetMissionInfo(missionID);
			if (missionInfo == null)
				return false;

			return missionInfo.IsComplete();
		}

		/// <summary>
		/// チュートリアルミッションをクリアしているか.
		/// </summary>
		public bool IsCompleteTutorialMission()
		{
			// Mission 136 stands for the tutorial; an id absent from the map reads as not
			// complete.
			return IsCompleteMission(136);
		}

		/// <summary>
		/// ロビービュー的を取得します.
		/// </summary>
		public int GetLobbyTutorialState()
		{
			// Returns 0 while mission 146 is incomplete, 1 once 146 is done but 147 is not, and -1
			// when both are done.
			if (!IsCompleteMission(146)) return 0;
			if (!IsCompleteMission(147)) return 1;
			return -1;
		}


		/// <summary>
		/// 指定した条件の有効なミッションが１つでもあるか.
		/// </summary>
		public bool ExistValidCondition(MissionData.Condition condition)
		{
			// Stops at the first mission with this condition that is still incomplete; returns
			// false when every match is complete or none exists.
			foreach (KeyValuePair<short, MissionInfo> pair in m_missionMap)
			{
				if (pair.Value.m_missionData.m_condition != condition)
					continue;
				if (pair.Value.IsComplete())
					continue;

				// 完了していないミッションが１つでもあれば、きりあげ.
				return true;
			}

			return false;
		}

		/// <summary>
		/// 今日の毎日のボーナスを貰えるか.
		/// </summary>
		public bool IsPossibleAttendance()
		{
			//連続して毎日のボーナスを貰えるミッションだった場合.
			foreach (KeyValuePair<short, MissionInfo> pair in m_missionMap)
			{
				MissionInfo info = pair.Value;

				if (info.m_missionData.m_type != MissionData.Type.Attendance)
					continue;

				// If the prerequisite id is not in the map (for example the default -1), the
				// attendance mission is available at once. Otherwise its prerequisite must be
				// complete and last acted on before today's date. A last action yesterday passes,
				// while one today skips this mission.
				MissionInfo prevInfo = GetMissionInfo(info.m_missionData.m_prevMissionID);
				if (prevInfo != null)
				{
					if (!prevInfo.IsComplete())
						continue;

					DateTime prewDate = prevInfo.m_lastActionTime;
					if (prewDate.Date >= VallaDor.ServerTime.GetTime().Date)
						continue;
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// パケットに書き込みます.
		/// </summary>
		public void WriteToPacket(SendPacket packet)
		{
			// The count is written as int, then each entry, matching the ReadInt32 loop in
			// ReadFromPacket.
			packet.Write(m_missionMap.Count);
			foreach (KeyValuePair<short, MissionInfo> pair in m_missionMap)
			{
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// パケットから読み込みます.
		/// </summary>
		public void ReadFromPacket(ReceivePacket packet)
		{
			// Clearing first means entries missing from the packet vanish instead of keeping stale
			// progress.
			m_missionMap.Clear();
			int count = packet.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				// Created without data; ReadFromPacket supplies it from the id in the packet, and
				// a null result is discarded below.
				MissionInfo info = new MissionInfo(null);
				info.ReadFromPacket(packet);
				if (info.m_missionData != null)
				{
					m_missionMap.Add(info.m_missionData.m_id, info);
				}
			}
		}
	}
}
