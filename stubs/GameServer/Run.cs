// Stand-in for the game's server: the run (GAME_START, GAMEINFO_ONPLAYING, GAME_RESULT, GAME_RESULT_PRESENT, HACKING) and the unfinished run of LAST_GAME_PLAY.
using System;
using Server;
using VallaDor;

public static partial class GameServer
{
	// In: i16 character, i16 pet. A heart is spent (else NotEnoughHeart) and an owned treasure map
	// (boost 3) is used. Out: Success, play guid, hearts and their time, last map, the sapphire
	// chance of jewel 12, cash, the relay runner (a friend's character, if any), useBuff [boost 3].
	[Handler(GameClientProtocol.GAME_START)]
	static void OnGameStart(Session session, ReceivePacket packet)
	{
		Account a = session.m_account;
		PlayerInfo player = a.m_playerInfo;
		short character = packet.ReadInt16();
		short pet = packet.ReadInt16();
		SendPacket reply = Create(GameClientProtocol.GAME_START);
		if (player.DecreaseHeart(1) == false)
		{
			reply.Write((byte)NetErrorDefine.NotEnoughHeart);
			session.Send(reply);
			return;
		}
		a.m_runCharacter = character;
		a.m_runPet = pet;
		a.m_runTakeCash = a.m_jewelrys.IsGetSaphireAtPlay();
		a.m_unfinished = false;
		RelayRunInfo relay = new RelayRunInfo();
		if (a.m_friends.GetFriendCount() > 0)
		{
			FriendInfo friend = a.m_friends.GetFriendRandom();
			Account f = Account.Find(friend.m_id);
			if (f != null) relay.SetInfo(friend.m_nickname, friend.m_pictureURL, f.m_characters.GetCharInfo(f.m_playerInfo.m_character));
		}
		BoostInfo map = a.m_boosts.GetBoostInfo((short)BoostData.Type.TreasureMap);
		bool useBuff = map != null && map.Use();
		reply.Write((byte)NetErrorDefine.Success);
		reply.Write(Guid.NewGuid());
		reply.Write(player.m_heart);
		reply.Write(player.m_lastHeartDateTime);
		reply.Write(player.m_lastPlayMap);
		reply.Write(a.m_runTakeCash);
		reply.Write(player.m_cash);
		reply.Write(relay);
		reply.Write(useBuff);
		if (useBuff) reply.Write(map);
		session.Send(reply);
	}

	// In: i64 point, i64 coin, i64 experience, i32 distance, u8 map, bool cash; kept as the
	// unfinished run. No reply (the client has no handler for it).
	[Handler(GameClientProtocol.GAMEINFO_ONPLAYING)]
	static void OnGameInfoOnPlaying(Session session, ReceivePacket packet)
	{
		Account a = session.m_account;
		a.m_unfinishedPoint = packet.ReadInt64();
		a.m_unfinishedCoin = packet.ReadInt64();
		a.m_unfinishedExperience = packet.ReadInt64();
		a.m_unfinishedDistance = packet.ReadInt32();
		a.m_playerInfo.SetLastPlayMap(packet.ReadByte());
		a.m_unfinishedCash = packet.ReadBoolean();
		a.m_unfinished = true;
	}

	// In: i32 distance, i32 point, i64 coin, i64 experience, u8 map, bool cash. The project's own
	// PlayerInfo.ApplyGameResult credits them (level from the UserLevelCalculator), 2000 coins for
	// each level gained (as LevelUp shows), a sapphire the start granted is added, the weekly rank
	// is made among the friends. Out: PlayerInfo.
	[Handler(GameClientProtocol.GAME_RESULT)]
	static void OnGameResult(Session session, ReceivePacket packet)
	{
		Account a = session.m_account;
		PlayerInfo player = a.m_playerInfo;
		packet.ReadInt32();
		int point = packet.ReadInt32();
		long coin = packet.ReadInt64();
		long experience = packet.ReadInt64();
		player.SetLastPlayMap(packet.ReadByte());
		if (packet.ReadBoolean() && a.m_runTakeCash) player.IncreaseCash(1);
		int level = player.m_level;
		player.ApplyGameResult(experience, coin, point, a.m_runCharacter, a.m_runPet);
		player.IncreaseCoin(2000 * (player.m_level - level));
		a.m_friends.RefreshWeeklyRank(player);
		a.m_runTakeCash = a.m_unfinished = false;
		Push(session, GameClientProtocol.GAME_RESULT, player);
	}

	// In: u8 slot. Three game-result presents (coins); the first is the chosen box and is credited.
	// Out: u8 cash percent (0), 3 PresentInfo.
	[Handler(GameClientProtocol.GAME_RESULT_PRESENT)]
	static void OnGameResultPresent(Session session, ReceivePacket packet)
	{
		packet.ReadByte();
		SendPacket reply = Create(GameClientProtocol.GAME_RESULT_PRESENT);
		reply.Write((byte)0);
		for (int i = 0; i < 3; ++i)
		{
			PresentInfo present = PresentInfo.GetGameResultPresent();
			if (i == 0) session.m_account.m_playerInfo.IncreaseCoin(present.GetCoin());
			reply.Write(present);
		}
		session.Send(reply);
	}

	// In: str log. Kept on the account; no reply (the client has no handler for it).
	[Handler(GameClientProtocol.HACKING)]
	static void OnHacking(Session session, ReceivePacket packet)
	{
		string log = packet.ReadString();
		Console.WriteLine("[server] hacking report: " + log);
		session.m_account.m_hackingLogs.Add(log);
	}

	// LAST_GAME_PLAY: bool unfinished [i64 point, i64 coin, i64 experience, i32 distance, bool cash].
	static void WriteLastGamePlay(SendPacket packet, Account a)
	{
		packet.Write(a.m_unfinished);
		if (a.m_unfinished == false) return;
		packet.Write(a.m_unfinishedPoint);
		packet.Write(a.m_unfinishedCoin);
		packet.Write(a.m_unfinishedExperience);
		packet.Write(a.m_unfinishedDistance);
		packet.Write(a.m_unfinishedCash);
	}
}
