// Stand-in for the game's server: the daily attendance (ATTEND) and the missions' progress (MISSION_ACTION).
using System;
using Server;
using VallaDor;

public static partial class GameServer
{
	// Once a server day: the day is counted in a 7-day cycle (a full or lapsed cycle starts the next
	// week's rewards) and its reward, AttendReward[week][day], goes to the mailbox. Out: Attend.
	[Handler(GameClientProtocol.ATTEND)]
	static void OnAttend(Session session, ReceivePacket packet)
	{
		Account a = session.m_account;
		if (a.m_attend.IsAttendPossible)
		{
			ReceivePacket old = Copy(w => w.Write(a.m_attend));
			int count = old.ReadInt32(), week = old.ReadInt32();
			old.ReadDateTime();
			DateTime start = old.ReadDateTime(), now = ServerData.GetTime();
			old.Release();
			if (count == 0 || count >= Attend.m_attendWeekDayCount || now.Date >= start.AddDays(Attend.m_attendWeekDayCount))
			{
				if (count > 0) week = (week + 1) % Attend.m_attendWeekCount;
				count = 0;
				start = now.Date;
			}
			++count;
			ReceivePacket copy = Copy(w => { w.Write(count); w.Write(week); w.Write(now); w.Write(start); });
			a.m_attend.ReadFromPacket(copy);
			copy.Release();
			a.Mail(null, MailInfo.Type.System, "Attendance reward", Tables.AttendReward(week, count));
		}
		Push(session, GameClientProtocol.ATTEND, a.m_attend);
	}

	// In: i16 condition. Each open mission of that condition (enabled, its previous one complete; a
	// daily one starts again on a new day) counts one action; one that is complete now pays its
	// present (GIVE_PRESENT first). Out, for each: bool cleared, i16 id, MissionInfo. The pet
	// tutorial's steps wait for an answer, so with no such mission they get one of id -1.
	[Handler(GameClientProtocol.MISSION_ACTION)]
	static void OnMissionAction(Session session, ReceivePacket packet)
	{
		MissionData.Condition condition = (MissionData.Condition)packet.ReadInt16();
		Missions missions = session.m_account.m_missions;
		DateTime now = ServerData.GetTime();
		bool answered = false;
		foreach (MissionInfo mission in missions.m_missionMap.Values)
		{
			MissionData data = mission.m_missionData;
			if (data.m_condition != condition || data.m_enable == false) continue;
			if (data.m_type == MissionData.Type.Daily && mission.m_lastActionTime.Date < now.Date) mission.Reset();
			if (mission.IsComplete() || (data.m_prevMissionID >= 0 && missions.IsCompleteMission(data.m_prevMissionID) == false)) continue;
			mission.SetInfo(mission.m_actionCount + 1, now);
			if (mission.IsComplete()) Give(session, PresentInfo.PresentType.MissionReward, data.m_presentInfo);
			SendPacket reply = Create(GameClientProtocol.MISSION_ACTION);
			reply.Write(mission.IsComplete());
			reply.Write(data.m_id);
			reply.Write(mission);
			session.Send(reply);
			answered = true;
		}
		if (answered == false && condition >= MissionData.Condition.TUTORIAL_PET_GAMBLE && condition <= MissionData.Condition.TUTORIAL_PET_MIX)
		{
			SendPacket reply = Create(GameClientProtocol.MISSION_ACTION);
			reply.Write(false);
			reply.Write((short)-1);
			session.Send(reply);
		}
	}

	// A new account has had no week yet: its last week's ranking counts as seen, so the lobby's
	// entry popups show none.
	public static void SeenLastWeek(LastWeekRankInfo info)
	{
		ReceivePacket copy = Copy(w => { for (int i = 0; i < LastWeekRankInfo.m_maxRankUserCount; ++i) w.Write(Guid.Empty); w.Write(ServerData.GetTime()); w.Write(DateTime.MinValue); w.Write(0); w.Write(1); });
		info.ReadFromPacket(copy);
		copy.Release();
	}

	// What `write` makes, to be read back as the client reads it: how the server sets the objects
	// that keep their fields private (Attend, GambleData, LastWeekRankInfo, EventDatas).
	internal static ReceivePacket Copy(Action<SendPacket> write)
	{
		SendPacket sent = SendPacket.Create();
		write(sent);
		sent.WriteHeader();
		ReceivePacket copy = ReceivePacket.Create();
		copy.Init();
		copy.SetBuffer(sent.GetBuffer(), 0, sent.GetBufferSize(), false);
		copy.ReadHeader();
		sent.Release();
		return copy;
	}
}
