/*
 * Owns every MissionData keyed by id and rotates day-random missions once per calendar day.
 * MissionUpdate runs at most once per local date. It collects the distinct day-random groups, then
 * in each group picks one mission among the enabled, weekly-scheduled ones still in schedule,
 * moving the flag away from the mission that held it. The Random seed comes from the date, so the
 * same date with the same candidate order gives the same pick. GetMissionData, the packet methods
 * and the rotation share one private lock.
 */
using System.Collections.Generic;
using System;

using VallaDor;

namespace Server
{
	public class MissionsData : IPacketSerialize
	{
		private object m_asyncObject = new object();

		/// <summary>
		/// MinValue makes the first MissionUpdate call always run.
		/// </summary>
		private DateTime m_missionUpdateDate = DateTime.MinValue;

		public MissionsData()
		{
			m_missionDataMap = new Dictionary<short, MissionData>();
		}

		/// <summary>
		/// 試練データリスト
		/// </summary>
		public Dictionary<short, MissionData> m_missionDataMap
		{
			get;
			protected set;
		}

		/// <summary>
		/// ミッションの更新をします.
		/// </summary>
		public void MissionUpdate()
		{
			// Compares local calendar dates, so a second call on the same day returns at once and
			// one after midnight rotates again.
			if (m_missionUpdateDate.Date >= DateTime.Now.Date)
			{
				//毎日の更新がすでに行われていたら、何もしない.
				return;
			}

			m_missionUpdateDate = DateTime.Now;

			List<MissionData> dayRandomMissionData = new List<MissionData>();
			List<int> dayRandomGroupList = new List<int>();

			// The seed packs the date as a year-month-day integer; month 3 and day 2 add 300 + 2,
			// so each day gives a different seed.
			System.Random rnd = new System.Random(m_missionUpdateDate.Year * 10000 + m_missionUpdateDate.Month * 100 + m_missionUpdateDate.Day);

			lock (m_asyncObject)
			{
				// 日替わり対象のミッションがあるグループを精査.
				foreach (KeyValuePair<short, MissionData> pair in m_missionDataMap)
				{
					if (pair.Value.m_dayRandomGroup == -1)
						continue;

					{
						// A linear search keeps each group id once, in first-seen order; the order
						// matters because it decides how many draws the shared Random makes per
						// group.
						int findLoop = 0;
						for (; findLoop < dayRandomGroupList.Count; findLoop++)
							if (dayRandomGroupList[findLoop] == pair.Value.m_dayRandomGroup)
								break;

						if (findLoop == dayRandomGroupList.Count)
							dayRandomGroupList.Add(pair.Value.m_dayRandomGroup);
					}
				}

				// グループ毎の抽選.
				foreach (int group in dayRandomGroupList)
				{
					dayRandomMissionData.Clear();

					// 今日の日付部分のスケジュールに合ってるものを集める.
					foreach (KeyValuePair<short, MissionData> pair in m_missionDataMap)
					{
						var missionData = pair.Value;

						if(missionData.m_enable == false)
							continue;

						if (missionData.m_dayRandomGroup != group)
							continue;

						// Only missions with a Weekly schedule are candidates; a mission of any
						// other schedule type keeps its current flag.
						if (missionData.m_schedule.m_type != VallaDor.ScheduleDateTime.Type.Weekly)
							continue;

						if (missionData.m_schedule.RemainDateTime(m_missionUpdateDate) == TimeSpan.Zero)
							continue;

						dayRandomMissionData.Add(pair.Value);
					}

					// A group with no candidate today is left untouched, including any flag it
					// already holds.
					if (dayRandomMissionData.Count == 0)
						continue;

					MissionData selectedMissionData = null;

					// いま選ばれてるものがあったら、消す.
					foreach (MissionData data in dayRandomMissionData)
					{
						if (data.m_dayRandomEnable == true)
						{
							dayRandomMissionData.Remove(data);
							selectedMissionData = data;
							break;
						}
					}

					// 選ばれてるクエストじゃないものから抽選.
					if (dayRandomMissionData.Count > 0)
					{
						if (selectedMissionData != null)
							selectedMissionData.m_dayRandomEnable = false;

						foreach (MissionData data in dayRandomMissionData)
							data.m_dayRandomEnable = false;

						// Next's upper bound is exclusive, so the index runs from 0 to Count - 1.
						dayRandomMissionData[rnd.Next(0, dayRandomMissionData.Count)].m_dayRandomEnable = true;
					}
				}
			}
		}

		/// <summary>
		/// ミッションデータを取得します.
		/// </summary>
		public MissionData GetMissionData(short id)
		{
			MissionData data;

			lock (m_asyncObject)
			{
				if (m_missionDataMap.TryGetValue(id, out data) == false)
					return null;
			}

			return data;
		}

		/// <summary>
		/// ミッションの数を取得します.
		/// </summary>
		public int GetMissionCount()
		{
			// Read without the lock, unlike GetMissionData.
			return m_missionDataMap.Count;
		}

		/// <summary>
		/// パケットに書き込みます.
		/// </summary>
		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				packet.Write(m_missionDataMap.Count);
				foreach (KeyValuePair<short, MissionData> pair in m_missionDataMap)
				{
					pair.Value.WriteToPacket(packet);
				}
			}
		}

		/// <summary>
		/// パケットから読み込みます.
		/// </summary>
		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				// The map is rebuilt from the packet; Add throws if the packet repeats a mission
				// id.
				m_missionDataMap.Clear();
				int count = packet.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					MissionData missionData = new MissionData();
					missionData.ReadFromPacket(packet);
					m_missionDataMap.Add(missionData.m_id, missionData);
				}
			}
		}
	}
}
