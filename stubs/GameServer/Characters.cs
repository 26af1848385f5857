// Stand-in for the game's server: the characters (CHARACTER_BUY/LEVELUP/NAME/SELECT, USE_EVENT_CHARACTER_GAMESTART) and the nickname.
using Server;
using VallaDor;

public static partial class GameServer
{
	// In: i16 character. An opened character costs coin, any other cash (CharacterInfo's own rule),
	// at CharacterData's discounted price. Out (always): result, i64 coin, i32 cash, i16 character,
	// CharacterInfo (an unknown type answers with character 0, which the client knows).
	[Handler(GameClientProtocol.CHARACTER_BUY)]
	static void OnCharacterBuy(Session session, ReceivePacket packet)
	{
		short type = packet.ReadInt16();
		Account a = session.m_account;
		CharacterInfo info = a.m_characters.GetCharInfo(type);
		NetErrorDefine result = NetErrorDefine.InvalidCharacter;
		if (info == null) info = a.m_characters.GetCharInfo(type = 0);
		else if (info.m_activate == false)
		{
			bool cash = info.GetPossiblePointType() == PointType.Cash;
			result = Pay(a.m_playerInfo, cash, cash ? info.m_characterData.GetCashCostApplyDiscount() : info.m_characterData.GetCoinCostApplyDiscount());
			if (result == NetErrorDefine.Success) info.Activate();
		}
		SendPacket reply = Create(GameClientProtocol.CHARACTER_BUY);
		reply.Write((byte)result);
		reply.Write(a.m_playerInfo.m_coin);
		reply.Write(a.m_playerInfo.m_cash);
		reply.Write(type);
		reply.Write(info);
		session.Send(reply);
	}

	// In: i16 character. An owned one goes up a level for CharacterInfo's coin price (MaxLevel at 10).
	// Out: result [i64 coin, i16 character, CharacterInfo].
	[Handler(GameClientProtocol.CHARACTER_LEVELUP)]
	static void OnCharacterLevelUp(Session session, ReceivePacket packet)
	{
		short type = packet.ReadInt16();
		Account a = session.m_account;
		CharacterInfo info = a.m_characters.GetCharInfo(type);
		NetErrorDefine result = info == null || info.m_activate == false ? NetErrorDefine.InvalidCharacter
			: info.IsMaxLevel() ? NetErrorDefine.MaxLevel : Pay(a.m_playerInfo, false, info.GetCoinForLevelUp());
		SendPacket reply = Create(GameClientProtocol.CHARACTER_LEVELUP);
		reply.Write((byte)result);
		if (result == NetErrorDefine.Success)
		{
			info.IncreaseLevel();
			reply.Write(a.m_playerInfo.m_coin);
			reply.Write(type);
			reply.Write(info);
		}
		session.Send(reply);
	}

	// In: i16 character, str name (of an owned one; empty is InvalidName). Out: result [i16 character, str name].
	[Handler(GameClientProtocol.CHARACTER_NAME)]
	static void OnCharacterName(Session session, ReceivePacket packet)
	{
		short type = packet.ReadInt16();
		string name = packet.ReadString();
		CharacterInfo info = session.m_account.m_characters.GetCharInfo(type);
		NetErrorDefine result = info == null || info.m_activate == false ? NetErrorDefine.InvalidCharacter
			: string.IsNullOrEmpty(name) ? NetErrorDefine.InvalidName : NetErrorDefine.Success;
		SendPacket reply = Create(GameClientProtocol.CHARACTER_NAME);
		reply.Write((byte)result);
		if (result == NetErrorDefine.Success)
		{
			info.SetName(name);
			reply.Write(type);
			reply.Write(name);
		}
		session.Send(reply);
	}

	// In: i16 character; an owned one becomes the player's. No reply (the client has no handler for it).
	[Handler(GameClientProtocol.CHARACTER_SELECT)]
	static void OnCharacterSelect(Session session, ReceivePacket packet)
	{
		short type = packet.ReadInt16();
		CharacterInfo info = session.m_account.m_characters.GetCharInfo(type);
		if (info != null && info.m_activate) session.m_account.m_playerInfo.m_character = type;
	}

	// In: i16 character: the trial run of an event character, once a day (CharacterInfo.IsUseEventCharacter).
	// Out: result [i16 character, CharacterInfo].
	[Handler(GameClientProtocol.USE_EVENT_CHARACTER_GAMESTART)]
	static void OnUseEventCharacterGameStart(Session session, ReceivePacket packet)
	{
		short type = packet.ReadInt16();
		CharacterInfo info = session.m_account.m_characters.GetCharInfo(type);
		bool ok = info != null && info.IsUseEventCharacter();
		SendPacket reply = Create(GameClientProtocol.USE_EVENT_CHARACTER_GAMESTART);
		reply.Write((byte)(ok ? NetErrorDefine.Success : NetErrorDefine.InvalidCharacter));
		if (ok)
		{
			info.EventCharacterUse();
			reply.Write(type);
			reply.Write(info);
		}
		session.Send(reply);
	}

	// In: str nickname (empty is InvalidName). Out: result [str nickname].
	[Handler(GameClientProtocol.REGISTER_NICKNAME)]
	static void OnRegisterNickname(Session session, ReceivePacket packet)
	{
		string nickname = packet.ReadString();
		bool ok = !string.IsNullOrEmpty(nickname);
		SendPacket reply = Create(GameClientProtocol.REGISTER_NICKNAME);
		reply.Write((byte)(ok ? NetErrorDefine.Success : NetErrorDefine.InvalidName));
		if (ok)
		{
			session.m_account.m_playerInfo.SetNickname(nickname);
			reply.Write(nickname);
		}
		session.Send(reply);
	}
}
