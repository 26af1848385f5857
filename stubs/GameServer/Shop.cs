// Stand-in for the game's server: the shop (COIN_BUY, HEART_BUY, CASH_BUY, CASH_REMAIN), the gift-point draw (PRESENT_GAMBLE) and the paid message board (DISPLAYBOARD_REGISTER, DISPLAYBOARD_INFO).
using System;
using Server;
using VallaDor;

public static partial class GameServer
{
	// In: u8 pack. Its ShopData price in cash buys its coins. Out (always): result (NotEnoughCash,
	// Unknown for no such pack), i32 cash, i64 coin.
	[Handler(GameClientProtocol.COIN_BUY)]
	static void OnCoinBuy(Session session, ReceivePacket packet)
	{
		PlayerInfo p = session.m_account.m_playerInfo;
		int cash;
		long coin;
		NetErrorDefine result = !ServerData.Instance.m_shopData.GetCoinShop(packet.ReadByte(), out cash, out coin) ? NetErrorDefine.Unknown
			: p.DecreaseCash(cash) ? NetErrorDefine.Success : NetErrorDefine.NotEnoughCash;
		if (result == NetErrorDefine.Success) p.IncreaseCoin(coin);
		SendPacket reply = Create(GameClientProtocol.COIN_BUY);
		reply.Write((byte)result);
		reply.Write(p.m_cash);
		reply.Write(p.m_coin);
		session.Send(reply);
	}

	// In: u8 pack. As COIN_BUY, for hearts. Out (always): result, i32 cash, i32 heart.
	[Handler(GameClientProtocol.HEART_BUY)]
	static void OnHeartBuy(Session session, ReceivePacket packet)
	{
		PlayerInfo p = session.m_account.m_playerInfo;
		int cash, heart;
		NetErrorDefine result = !ServerData.Instance.m_shopData.GetHeartShop(packet.ReadByte(), out cash, out heart) ? NetErrorDefine.Unknown
			: p.DecreaseCash(cash) ? NetErrorDefine.Success : NetErrorDefine.NotEnoughCash;
		if (result == NetErrorDefine.Success) p.IncreaseHeart(heart);
		SendPacket reply = Create(GameClientProtocol.HEART_BUY);
		reply.Write((byte)result);
		reply.Write(p.m_cash);
		reply.Write(p.m_heart);
		session.Send(reply);
	}

	// In: u8 cash type, guid friend, u8 platform, str product, order, token, signature, json. The
	// stand-in has no store to confirm the payment with, so no purchase is ever confirmed and
	// nothing is credited. Out: InvalidPurchaseInfo and the account's cash state, as CASH_REMAIN.
	[Handler(GameClientProtocol.CASH_BUY)]
	static void OnCashBuy(Session session, ReceivePacket packet)
	{
		packet.ReadByte();
		packet.ReadGuid();
		SendCash(session, GameClientProtocol.CASH_BUY, NetErrorDefine.InvalidPurchaseInfo, packet.ReadByte());
	}

	// In: u8 platform, u8 cash type. Nothing paid is left undelivered. Out: NoCashRemain, i32 cash,
	// bool bought once, u8 platform, UserCashRemain, UserCash, UserBuy.
	[Handler(GameClientProtocol.CASH_REMAIN)]
	static void OnCashRemain(Session session, ReceivePacket packet)
	{
		SendCash(session, GameClientProtocol.CASH_REMAIN, NetErrorDefine.NoCashRemain, packet.ReadByte());
	}

	static void SendCash(Session session, GameClientProtocol id, NetErrorDefine result, byte platform)
	{
		Account a = session.m_account;
		SendPacket reply = Create(id);
		reply.Write((byte)result);
		reply.Write(a.m_playerInfo.m_cash);
		reply.Write(a.m_playerInfo.m_cashBuyOnce);
		reply.Write(platform);
		reply.Write(a.m_userCashRemain);
		reply.Write(a.m_userCash);
		reply.Write(a.m_userBuy);
		session.Send(reply);
	}

	// Gift points a paid draw costs: normal, premium.
	static readonly int[] s_presentGambleCost = { 1000, 2000 };

	// In: u8 draw: 0 normal, 1 premium for gift points; 2 normal, 3 premium free. A free draw needs
	// GambleData's Free state (normal: 3 a day, 10 minutes apart; premium: every 48 hours), else
	// Unknown; a paid one the points (else NotEnoughCoin). The project's present box is drawn and
	// paid (GIVE_PRESENT first). Out: result, GambleData [i32 points, PresentInfo].
	[Handler(GameClientProtocol.PRESENT_GAMBLE)]
	static void OnPresentGamble(Session session, ReceivePacket packet)
	{
		byte draw = packet.ReadByte();
		int kind = draw % 2;
		Account a = session.m_account;
		ReceivePacket old = Copy(w => w.Write(a.m_gamble));
		byte[] counts = { old.ReadByte(), old.ReadByte() };
		DateTime[] dates = { old.ReadDateTime(), old.ReadDateTime() };
		old.Release();
		DateTime now = ServerData.GetTime();
		// The normal free draws count by the day.
		if (dates[0].Date < now.Date) counts[0] = 0;
		NetErrorDefine result = NetErrorDefine.Success;
		if (draw >= 2)
		{
			Load(a.m_gamble, counts, dates);
			if (a.m_gamble.GetGambleStatus((GambleData.GambleType)kind) != GambleData.GambleStatus.Free) result = NetErrorDefine.Unknown;
			else
			{
				if (kind == 0) ++counts[0];
				dates[kind] = now;
				Load(a.m_gamble, counts, dates);
			}
		}
		else if (a.m_playerInfo.DecreasePresentPoint(s_presentGambleCost[kind]) == false) result = NetErrorDefine.NotEnoughCoin;
		PresentInfo present = kind == 0 ? PresentInfo.GetNormalPresentBox() : PresentInfo.GetPremiumPresentBox();
		if (result == NetErrorDefine.Success) Give(session, PresentInfo.PresentType.PresentBox, present);
		SendPacket reply = Create(GameClientProtocol.PRESENT_GAMBLE);
		reply.Write((byte)result);
		reply.Write(a.m_gamble);
		if (result == NetErrorDefine.Success)
		{
			reply.Write(a.m_playerInfo.m_presentPoint);
			reply.Write(present);
		}
		session.Send(reply);
	}

	// GambleData keeps its fields private; they are set as the client sets them, from their layout.
	static void Load(GambleData gamble, byte[] counts, DateTime[] dates)
	{
		ReceivePacket copy = Copy(w => { w.Write(counts[0]); w.Write(counts[1]); w.Write(dates[0]); w.Write(dates[1]); });
		gamble.ReadFromPacket(copy);
		copy.Release();
	}

	// In: str message. The board's price in coins puts it on the board. Out (always): result
	// (NotEnoughCoin), i64 coin.
	[Handler(GameClientProtocol.DISPLAYBOARD_REGISTER)]
	static void OnDisplayBoardRegister(Session session, ReceivePacket packet)
	{
		string message = packet.ReadString();
		PlayerInfo p = session.m_account.m_playerInfo;
		DisplayBoard board = ServerData.Instance.m_displayBoard;
		bool paid = p.DecreaseCoin(board.m_registerCost);
		if (paid) board.RegisterDisplayInfo(p, message);
		SendPacket reply = Create(GameClientProtocol.DISPLAYBOARD_REGISTER);
		reply.Write((byte)(paid ? NetErrorDefine.Success : NetErrorDefine.NotEnoughCoin));
		reply.Write(p.m_coin);
		session.Send(reply);
	}

	// Out: DisplayBoard (its oldest 6 messages; once a minute the ones beyond 6 are dropped).
	[Handler(GameClientProtocol.DISPLAYBOARD_INFO)]
	static void OnDisplayBoardInfo(Session session, ReceivePacket packet)
	{
		ServerData.Instance.m_displayBoard.RefreshList();
		Push(session, GameClientProtocol.DISPLAYBOARD_INFO, ServerData.Instance.m_displayBoard);
	}
}
