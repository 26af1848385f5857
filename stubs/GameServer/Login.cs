// Stand-in for the game's server: LOGIN and the info packets of the account, the keep-alive and the heart refill.
using Server;
using VallaDor;

public static partial class GameServer
{
	// In: the fields of GameNetClient.RequestLogin. Out: LOGIN {Success, no block message}; on a
	// first login (no info received yet) the info packets, PET_INFO (which completes the login)
	// and LAST_GAME_PLAY {the unfinished run, if one was saved}.
	[Handler(GameClientProtocol.LOGIN)]
	static void OnLogin(Session session, ReceivePacket packet)
	{
		packet.ReadInt32();
		string deviceID = packet.ReadString();
		string uid = packet.ReadString();
		string name = packet.ReadString();
		byte userType = packet.ReadByte();
		packet.ReadString();
		packet.ReadInt16();
		packet.ReadString();
		packet.ReadString();
		bool receivedLoginInfo = packet.ReadBoolean();

		// A guest (type 0) is known by the device id, a signed-in player by the uid.
		session.m_account = Account.Login(userType == 0 ? deviceID : uid, name);
		session.m_account.m_session = session;
		SendPacket reply = Create(GameClientProtocol.LOGIN);
		reply.Write((byte)NetErrorDefine.Success);
		reply.Write(string.Empty);
		session.Send(reply);
		if (receivedLoginInfo == false) SendLoginInfo(session, session.m_account);
	}

	// The login pushes in this order: the tables before what refers to them, PET_INFO last but
	// LAST_GAME_PLAY. The player is first ranked among its friends by their weekly points now.
	static void SendLoginInfo(Session session, Account a)
	{
		ServerData data = ServerData.Instance;
		foreach (Friend friend in a.m_friends.m_friendList) friend.Refresh();
		a.m_friends.RefreshWeeklyRank(a.m_playerInfo);
		Push(session, GameClientProtocol.USER_INFO, a.m_playerInfo, a.m_lastWeekRankInfo);
		int offset = 0;
		bool more;
		do
		{
			SendPacket page = Create(GameClientProtocol.FRIEND_INFO);
			more = a.m_friends.Write(page, ref offset);
			session.Send(page);
		} while (more);
		SendPacket recommand = Create(GameClientProtocol.RECOMMAND_FRIEND_INFO);
		a.m_friends.RecommandWrite(recommand);
		session.Send(recommand);
		Push(session, GameClientProtocol.JEWELRY_INFO, data.m_jewelrysData, a.m_jewelrys);
		Push(session, GameClientProtocol.MISSION_INFO, data.m_missionsData, a.m_missions);
		Push(session, GameClientProtocol.BOOST_INFO, data.m_boostsData, a.m_boosts);
		Push(session, GameClientProtocol.GUARDIANANGEL_INFO, a.m_guardianAngels);
		Push(session, GameClientProtocol.CHARACTER_INFO, data.m_charactersData, a.m_characters);
		Push(session, GameClientProtocol.INVITE_EVENT_INFO, a.m_inviteEventData);
		SendPacket cashShop = Create(GameClientProtocol.CASH_SHOP);
		data.m_shopData.CashWriteToPacket(cashShop);
		data.m_shopData.PlatformWriteToPacket(cashShop);
		cashShop.Write(a.m_userCashRemain);
		cashShop.Write(a.m_userCash);
		cashShop.Write(a.m_userBuy);
		session.Send(cashShop);
		SendPacket coinShop = Create(GameClientProtocol.COIN_SHOP);
		data.m_shopData.CoinWriteToPacket(coinShop);
		session.Send(coinShop);
		SendPacket heartShop = Create(GameClientProtocol.HEART_SHOP);
		data.m_shopData.HeartWriteToPacket(heartShop);
		session.Send(heartShop);
		Push(session, GameClientProtocol.GAMBLE_INFO, a.m_gamble);
		Push(session, GameClientProtocol.EVENT_INFO, data.m_eventData, a.m_eventInfos);
		SendPacket attend = Create(GameClientProtocol.ATTEND_INFO);
		Tables.WriteAttendReward(attend);
		attend.Write(a.m_attend);
		session.Send(attend);
		Push(session, GameClientProtocol.PET_INFO, data.m_petsData, a.m_pets);
		SendPacket last = Create(GameClientProtocol.LAST_GAME_PLAY);
		WriteLastGamePlay(last, a);
		session.Send(last);
	}

	// Sends one packet made of the given objects, each written as it writes itself.
	public static void Push(Session session, GameClientProtocol id, params IPacketSerialize[] parts)
	{
		SendPacket packet = Create(id);
		foreach (IPacketSerialize part in parts) packet.Write(part);
		session.Send(packet);
	}

	// The client's keep-alive (empty) is echoed.
	[Handler(GameClientProtocol.CHECK_ALIVE)]
	static void OnCheckAlive(Session session, ReceivePacket packet)
	{
		session.Send(Create(GameClientProtocol.CHECK_ALIVE));
	}

	// The hearts due since the last refill are added. Out: i32 heart, DateTime last refill.
	[Handler(GameClientProtocol.RECEIVEHEART)]
	static void OnReceiveHeart(Session session, ReceivePacket packet)
	{
		if (session.m_account == null) return;
		PlayerInfo player = session.m_account.m_playerInfo;
		player.ReceiveHeart();
		SendPacket reply = Create(GameClientProtocol.RECEIVEHEART);
		reply.Write(player.m_heart);
		reply.Write(player.m_lastHeartDateTime);
		session.Send(reply);
	}
}
