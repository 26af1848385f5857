// Stand-in for the game's server: the ability upgrades (STAMINA/FOOD/FEVER_LEVELUP) and the boosts (BOOSTBUY, BOOSTUSE).
using System;
using Server;
using VallaDor;

public static partial class GameServer
{
	// In: nothing. The price is PlayerInfo's own; MaxLevel at its cap, else NotEnoughCoin when short.
	// Out (always): result, u8 level, i64 coin.
	[Handler(GameClientProtocol.STAMINA_LEVELUP)]
	static void OnStaminaLevelUp(Session session, ReceivePacket packet)
	{
		PlayerInfo p = session.m_account.m_playerInfo;
		AbilityLevelUp(session, GameClientProtocol.STAMINA_LEVELUP, () => p.m_staminaLevel, p.GetCoinForStaminaLevelUp(), p.StanimaLevelUp);
	}

	[Handler(GameClientProtocol.FOOD_LEVELUP)]
	static void OnFoodLevelUp(Session session, ReceivePacket packet)
	{
		PlayerInfo p = session.m_account.m_playerInfo;
		AbilityLevelUp(session, GameClientProtocol.FOOD_LEVELUP, () => p.m_foodLevel, p.GetCoinForFoodLevelUp(), p.FoodLevelUp);
	}

	[Handler(GameClientProtocol.FEVER_LEVELUP)]
	static void OnFeverLevelUp(Session session, ReceivePacket packet)
	{
		PlayerInfo p = session.m_account.m_playerInfo;
		AbilityLevelUp(session, GameClientProtocol.FEVER_LEVELUP, () => p.m_feverLevel, p.GetCoinForFeverLevelUp(), p.FeverLevelUp);
	}

	static void AbilityLevelUp(Session session, GameClientProtocol id, Func<byte> level, long cost, Func<bool> levelUp)
	{
		PlayerInfo p = session.m_account.m_playerInfo;
		NetErrorDefine result = level() >= p.GetMaxAbilityLevel() ? NetErrorDefine.MaxLevel : Pay(p, false, cost);
		if (result == NetErrorDefine.Success) levelUp();
		SendPacket reply = Create(id);
		reply.Write((byte)result);
		reply.Write(level());
		reply.Write(p.m_coin);
		session.Send(reply);
	}

	// In: i16 boost. One more of it for its price (coin or cash, BoostData.m_priceType).
	// Out: result [i64 coin, i16 boost, BoostInfo].
	[Handler(GameClientProtocol.BOOSTBUY)]
	static void OnBoostBuy(Session session, ReceivePacket packet)
	{
		short id = packet.ReadInt16();
		Account a = session.m_account;
		BoostInfo boost = a.m_boosts.GetBoostInfo(id);
		NetErrorDefine result = boost == null ? NetErrorDefine.InvalidBoost : PayBoost(a.m_playerInfo, boost);
		SendPacket reply = Create(GameClientProtocol.BOOSTBUY);
		reply.Write((byte)result);
		if (result == NetErrorDefine.Success)
		{
			boost.IncreaseCount(1);
			reply.Write(a.m_playerInfo.m_coin);
			reply.Write(id);
			reply.Write(boost);
		}
		session.Send(reply);
	}

	// In: i16 boost. One owned is spent; with none, its price is paid (the relay boost is used so).
	// Out: result [i16 boost, BoostInfo, i64 coin, i32 cash].
	[Handler(GameClientProtocol.BOOSTUSE)]
	static void OnBoostUse(Session session, ReceivePacket packet)
	{
		short id = packet.ReadInt16();
		Account a = session.m_account;
		BoostInfo boost = a.m_boosts.GetBoostInfo(id);
		NetErrorDefine result = boost == null ? NetErrorDefine.InvalidBoost : boost.Use() ? NetErrorDefine.Success : PayBoost(a.m_playerInfo, boost);
		SendPacket reply = Create(GameClientProtocol.BOOSTUSE);
		reply.Write((byte)result);
		if (result == NetErrorDefine.Success)
		{
			reply.Write(id);
			reply.Write(boost);
			reply.Write(a.m_playerInfo.m_coin);
			reply.Write(a.m_playerInfo.m_cash);
		}
		session.Send(reply);
	}

	static NetErrorDefine PayBoost(PlayerInfo p, BoostInfo boost)
	{
		return Pay(p, boost.m_boostData.m_priceType == PresentInfo.Type.Cash, boost.m_boostData.m_coinCost);
	}

	// Takes a price in coin or in cash; when the account is short, the error the client tests.
	static NetErrorDefine Pay(PlayerInfo p, bool cash, long cost)
	{
		if (cash) return p.DecreaseCash((int)cost) ? NetErrorDefine.Success : NetErrorDefine.NotEnoughCash;
		return p.DecreaseCoin(cost) ? NetErrorDefine.Success : NetErrorDefine.NotEnoughCoin;
	}
}
