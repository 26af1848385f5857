// Stand-in for the game's server: linking a guest account to a Weibo id (LOGIN_IN_GAME) and the community's event rewards (EVENT_REWARD).
using Server;
using VallaDor;

public partial class Account
{
	// The Weibo id names this account from now on (a LOGIN with that id finds it); false when the id
	// already names another account.
	public bool Link(string uid)
	{
		lock (s_accounts)
		{
			Account other;
			if (s_accounts.TryGetValue(uid, out other)) return other == this;
			s_accounts.Add(uid, this);
			return true;
		}
	}
}

public static partial class GameServer
{
	// In: str uid, str name, u8 type, str gender, i16 age, str locale, str picture. Out: Success
	// [str name, str uid, str picture], or LoginInGameFailed when the uid has an account of its own.
	[Handler(GameClientProtocol.LOGIN_IN_GAME)]
	static void OnLoginInGame(Session session, ReceivePacket packet)
	{
		string uid = packet.ReadString();
		string name = packet.ReadString();
		packet.ReadByte();
		packet.ReadString();
		packet.ReadInt16();
		packet.ReadString();
		string picture = packet.ReadString();
		SendPacket reply = Create(GameClientProtocol.LOGIN_IN_GAME);
		if (session.m_account.Link(uid))
		{
			reply.Write((byte)NetErrorDefine.Success);
			reply.Write(name);
			reply.Write(uid);
			reply.Write(picture);
		}
		else reply.Write((byte)NetErrorDefine.LoginInGameFailed);
		session.Send(reply);
	}

	// In: i32 event, PresentInfo (the kinds the community hands out: cash, coin, a pet or jewelry
	// draw). It goes to the player's mailbox, where reading it credits it. Out: Success, the event
	// and the present; Unknown for another kind.
	[Handler(GameClientProtocol.EVENT_REWARD)]
	static void OnEventReward(Session session, ReceivePacket packet)
	{
		int eventIndex = packet.ReadInt32();
		PresentInfo present = new PresentInfo();
		packet.Read(present);
		NetErrorDefine result = NetErrorDefine.Unknown;
		switch (present.m_type)
		{
			case PresentInfo.Type.Cash:
			case PresentInfo.Type.Coin:
			case PresentInfo.Type.PetGamble:
			case PresentInfo.Type.JewelryGamble:
				session.m_account.Mail(null, MailInfo.Type.System, "Event reward", present);
				result = NetErrorDefine.Success;
				break;
		}
		SendPacket reply = Create(GameClientProtocol.EVENT_REWARD);
		reply.Write((byte)result);
		reply.Write(eventIndex);
		reply.Write(present);
		session.Send(reply);
	}
}
