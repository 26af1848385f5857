/*
 * Holds one mission's definition: id, type, name, description, enable flag, prerequisite id,
 * condition and required count, reward, schedule, and a day-rotation group and flag. It also
 * serializes that definition to and from packets. SetInfo, WriteToPacket and ReadFromPacket share
 * one private lock, so none of them sees another halfway through its field updates. The two packet
 * methods must keep the same field order and widths: short id, byte type, two strings, bool, short
 * prerequisite, short condition, int count, int group, bool flag, then the reward and schedule
 * objects. IsPossible combines the enable flag with the schedule's remaining time.
 */
using UnityEngine;

using VallaDor;

namespace Server
{
	public class MissionData : IPacketSerialize
	{
		// Mission ids of the two boast missions (BOAST_WECHAT, BOAST_WEIBO) whose event tag LevelUp and
		// GameRanking show; the server's ids, chosen next to the tutorial ones (136, 146-148).
		public enum Index { Captain1 = 149, Captain2 = 150 }
		/// <summary>
		/// Backed by short because WriteToPacket and ReadFromPacket move the condition as a 16-bit
		/// value; the values jump from 44 to 10001, and both fit.
		/// </summary>
		public enum Condition : short
		{
			START_STAGE_SKY = 1,
			START_STAGE_FOREST = 2,
			START_STAGE_FIELD = 3,
			START_STAGE_VILLAGE = 4,
			START_STAGE_CASTLE = 5,
			START_STAGE_BEACH = 6,
			REVIVAL = 7,
			ENTER_FEVER = 8,
			TAKE_ITEM_GAINT = 9,
			ONE_GAME_RUN_DISTANCE_500 = 10,
			ONE_GAME_RUN_DISTANCE_1500 = 11,
			ONE_GAME_TAKE_COIN_500 = 12,
			ONE_GAME_TAKE_COIN_800 = 13,
			ONE_GAME_TAKE_COIN_1500 = 14,
			HURDLE_AVOID_NEAR = 15,
			ONE_GAME_TAKE_POINT_1000000 = 16,
			ONE_GAME_TAKE_POINT_1500000 = 17,
			ONE_GAME_TAKE_POINT_2000000 = 18,
			ONE_GAME_TAKE_POINT_500000 = 19,
			CLEAR_BOSS_ALL = 20,
			CLEAR_BOSS_MOUSE = 21,
			CLEAR_BOSS_OTTER = 22,
			CLEAR_BOSS_FROG = 23,
			CLEAR_BOSS_GORILLA = 24,
			CLEAR_BOSS_OCTOPUS = 25,
			CLEAR_BOSS_FIELD = 26,
			RESERVED1 = 27,
			TUTORIAL_PET_GAMBLE = 28,
			TUTORIAL_PET_LEVELUP = 29,
			TUTORIAL_PET_MIX = 30,
			TUTORIAL_ALL = 31,
			TUTORIAL_GAME_PLAY = 32,
			TUTORIAL_JEWELRY_GAMBLE = 33,
			HURDLE_AVOID_NEAR_5_TIME = 34,
			HURDLE_AVOID_NEAR_10_TIME = 35,
			HURDLE_AVOID_NEAR_30_TIME = 36,
			TUTORIAL_GAME_START = 37,
			TUTORIAL_MAIN_START = 38,
			TUTORIAL_MAIN2_START = 39,
			HURDLE_AVOID_NEAR_50_TIME = 40,
			WRITE_MARKET_REVIEW = 41,
			CONDITION_DUMMY = 42,
			BOAST_WECHAT = 43,
			BOAST_WEIBO = 44,
			USE_BOOST_FASTRUN = 10001,
			BUY_MONEY = 10002,
			BUY_MONEY_FIRST = 10003,
			TAKE_CHARACTER_ALL = 10004,
			TAKE_PET_ALL = 10005,
			TAKE_JEWELRY_ALL = 10006,
			PET_MIX_GOAL = 10007,
			TRESURE_MIX_GOAL = 10008,
			USE_RELAY = 10009,
			START_STAGE_ANY = 10010,
			ONE_GAME_USE_BOOST = 10011,
			DEATH = 10012,
			RESERVED2 = 10013,
			FULL_LEVEL_CHARACTER_CORI = 10014,
			FULL_LEVEL_PET_PORKDON = 10015,
			FULL_LEVEL_TRESURE_ICECREAM = 10016,
			FULL_LEVEL_CHARACTER_ALL = 10017,
			FULL_LEVEL_PET_ALL = 10018,
			FULL_LEVEL_TRESURE_ALL = 10019,
			START_GAME_SELECTED_CORI = 10020,
			ACCOUNT_LEVEL_UP = 10021,
			COMPLETE_MISSION = 10022,
			INVITE_FRIEND = 10023,
			PRE_REGISTION = 10024,
			ATTENDANCE_CHECK = 10025,
			USE_BOOST_BACCHUS = 10026,
			USE_BOOST_SPRING_WATCH = 10027,
			USE_BOOST_MILK200ML = 10028,
			USE_BOOST_STANDARD_OF_POINT = 10029,
			USE_BOOST_STANDARD_OF_COIN = 10030,
			USE_CHANGE_CHARACTER_NAME = 10031,
			TAKE_CHARACTER_CH2 = 10032,
			TAKE_CHARACTER_CH3 = 10033,
			TAKE_CHARACTER_CH5 = 10034,
			TAKE_CHARACTER_CH6 = 10035,
			TAKE_CHARACTER_CH7 = 10036,
			TAKE_CHARACTER_CH8 = 10037,
			TAKE_CHARACTER_CH9 = 10038,
			TAKE_CHARACTER_CH10 = 10039,
			TAKE_CHARACTER_CH11 = 10040,
			TAKE_CHARACTER = 10041,
			TAKE_PET = 10042,
			TAKE_JEWELRY = 10043,
			EVENT_CONNECT = 10044,
			EVENT_RUN = 10045,
			EVENT_USE_RELAY = 10046,
			EVENT_NEW_RECORD = 10047,
		}

		/// <summary>
		/// Backed by byte to match the single byte written for the type; members count up from
		/// Daily = 0.
		/// </summary>
		public enum Type : byte
		{
			Daily,
			Once,
			Loop,
			Event,
			Attendance,
			OpenCharacter,
			InviteFriend,
		}

		/// <summary>
		/// Guards SetInfo and the two packet methods so that a packet write or read never sees a
		/// partial update.
		/// </summary>
		private object m_asyncObject = new object();

		/// <summary>
		/// A -1 id and -1 prerequisite mean none, and a -1 group keeps the mission out of
		/// MissionsData.MissionUpdate's rotation. default(Condition) is 0, which matches no named
		/// member since the values start at 1. The reward and schedule start as new objects, so
		/// ReadFromPacket has instances to fill.
		/// </summary>
		public MissionData()
		{
			m_id = -1;
			m_type = Type.Daily;
			m_name = string.Empty;
			m_description = string.Empty;
			m_condition = default(Condition);
			m_conditionCount = 0;
			m_prevMissionID = -1;
			m_enable = false;
			m_presentInfo = new PresentInfo();
			m_schedule = new ScheduleDateTime();
			m_dayRandomGroup = -1;
			m_dayRandomEnable = false;
		}

		/// <summary>
		/// ミッションのID.
		/// </summary>
		public short m_id
		{
			get;
			protected set;
		}

		/// <summary>
		/// ミッションのタイプ.
		/// </summary>
		public Type m_type
		{
			get;
			protected set;
		}

		/// <summary>
		/// ミッションの名前.
		/// </summary>
		public string m_name
		{
			get;
			protected set;
		}

		/// <summary>
		/// ミッションの説明.
		/// </summary>
		public string m_description
		{
			get;
			protected set;
		}

		/// <summary>
		/// ミッションの有効状態.
		/// </summary>
		public bool m_enable
		{
			get;
			protected set;
		}

		/// <summary>
		/// 前提条件ミッションのID.
		/// </summary>
		public short m_prevMissionID
		{
			get;
			protected set;
		}

		/// <summary>
		/// ミッションの条件.
		/// </summary>
		public Condition m_condition
		{
			get;
			protected set;
		}

		/// <summary>
		/// ミッションの条件回数.
		/// </summary>
		public int m_conditionCount
		{
			get;
			protected set;
		}

		/// <summary>
		/// 報酬品.
		/// </summary>
		public PresentInfo m_presentInfo
		{
			get;
			protected set;
		}

		/// <summary>
		/// 有効期限.
		/// </summary>
		public ScheduleDateTime m_schedule
		{
			get;
			protected set;
		}

		/// <summary>
		/// 日替わりグループ.
		/// </summary>
		public int m_dayRandomGroup;

		/// <summary>
		/// 日替わり有効.
		/// </summary>
		public bool m_dayRandomEnable;

		/// <summary>
		/// 情報を設定します.
		/// </summary>
		public void SetInfo(short id, Type type, string name, string description, bool enable, short prevMissionID, Condition condition, int conditionCount, PresentInfo presentInfo, ScheduleDateTime schedule, int dayRandomGroup, bool dayRandomEnable)
		{
			// All twelve fields are replaced together under the lock; the reward and schedule
			// references are stored as passed.
			lock (m_asyncObject)
			{
				m_id = id;
				m_type = type;
				m_name = name;
				m_description = description;
				m_enable = enable;
				m_prevMissionID = prevMissionID;
				m_condition = condition;
				m_conditionCount = conditionCount;
				m_presentInfo = presentInfo;
				m_schedule = schedule;
				m_dayRandomGroup = dayRandomGroup;
				m_dayRandomEnable = dayRandomEnable;
			}
		}

		/// <summary>
		/// ミッションが有効か判定します.
		/// </summary>
		public bool IsPossible()
		{
			// A disabled mission is rejected before the schedule is consulted.
			if (!m_enable)
				return false;
			// A zero span from RemainDateTime at ServerData.GetTime() counts as unavailable; any
			// positive span passes.
			if (m_schedule.RemainDateTime(ServerData.GetTime()) == System.TimeSpan.Zero)
				return false;

			// 有効.
			return true;
		}

		/// <summary>
		/// パケットに書き込みます.
		/// </summary>
		public void WriteToPacket(SendPacket packet)
		{
			// The order here is the wire format; ReadFromPacket reads fields in exactly this
			// sequence, so moving or retyping one line breaks every reader.
			lock (m_asyncObject)
			{
				packet.Write(m_id);
				// The enum is narrowed to the one byte that ReadFromPacket reads back with
				// ReadByte.
				packet.Write((byte)m_type);
				packet.Write(m_name);
				packet.Write(m_description);
				packet.Write(m_enable);
				packet.Write(m_prevMissionID);
				// Sent as short to pair with ReadInt16 on the reading side.
				packet.Write((short)m_condition);
				packet.Write(m_conditionCount);
				// The day-rotation group and flag go before the nested reward and schedule,
				// mirroring the read order.
				packet.Write(m_dayRandomGroup);
				packet.Write(m_dayRandomEnable);
				// The reward and schedule objects are written through packet.Write, after all the
				// scalar fields.
				packet.Write(m_presentInfo);
				packet.Write(m_schedule);
			}
		}

		/// <summary>
		/// パケットから読み込みます.
		/// </summary>
		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				// The reads mirror WriteToPacket field for field; each cast back to an enum keeps
				// whatever number arrived, even one that names no member.
				m_id = packet.ReadInt16();
				m_type = (Type)packet.ReadByte();
				m_name = packet.ReadString();
				m_description = packet.ReadString();
				m_enable = packet.ReadBoolean();
				m_prevMissionID = packet.ReadInt16();
				m_condition = (Condition)packet.ReadInt16();
				m_conditionCount = packet.ReadInt32();
				m_dayRandomGroup = packet.ReadInt32();
				m_dayRandomEnable = packet.ReadBoolean();
				// The reward and schedule references are not reassigned here; the existing objects
				// from the constructor or SetInfo are handed to Read to be filled.
				packet.Read(m_presentInfo);
				packet.Read(m_schedule);
			}
		}
	}
}
