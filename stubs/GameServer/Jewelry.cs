// Stand-in for the game's server: the jewelry (JEWELRY_GAMBLE/LEVELUP/MIX/SLOT_EQUIP/SLOT_BUY/LIMITEDBUY).
using System.Collections.Generic;
using Server;
using VallaDor;

public static partial class GameServer
{
	// In: u8 type (0 coin, 1 cash), bool retry. As PET_GAMBLE, at JewelrysData's prices; a full
	// inventory is NotEnoughInventory. Out (always): result, u8 type, i32 free draws left;
	// [i32 cash, i64 coin, i64 bonus coin (0), i16 jewel, JewelryInfo].
	[Handler(GameClientProtocol.JEWELRY_GAMBLE)]
	static void OnJewelryGamble(Session session, ReceivePacket packet)
	{
		byte type = packet.ReadByte();
		bool retry = packet.ReadBoolean();
		Account a = session.m_account;
		PlayerInfo p = a.m_playerInfo;
		List<JewelryInfo> candidates = new List<JewelryInfo>();
		a.m_jewelrys.GetNoMaxLevelJewelryAtGrade(GambleGrade(type, 0), GambleGrade(type, 1), candidates);
		NetErrorDefine result = a.m_jewelrys.IsFullInventory() ? NetErrorDefine.NotEnoughInventory
			: candidates.Count == 0 ? NetErrorDefine.AlreadyMaxLevelAtGrade
			: PayGamble(p, p.m_jewelryGambleCount, type, JewelrysData.GetGambleCoinCost(), JewelrysData.GetGambleCashCost(retry));
		SendPacket reply = Create(GameClientProtocol.JEWELRY_GAMBLE);
		reply.Write((byte)result);
		reply.Write(type);
		reply.Write(p.m_jewelryGambleCount[type]);
		if (result == NetErrorDefine.Success)
		{
			JewelryInfo jewel = candidates[Randomize.RandomRange(0, candidates.Count)];
			if (jewel.Activate() == false) jewel.IncreaseLevel();
			reply.Write(p.m_cash);
			reply.Write(p.m_coin);
			reply.Write(0L);
			reply.Write(jewel.m_jewelryData.m_jewelry);
			reply.Write(jewel);
		}
		session.Send(reply);
	}

	// In: i16 jewel. An owned one goes up a level for JewelryInfo's coin price (MaxLevel at 10).
	// Out: result [i64 coin, i16 jewel, JewelryInfo].
	[Handler(GameClientProtocol.JEWELRY_LEVELUP)]
	static void OnJewelryLevelUp(Session session, ReceivePacket packet)
	{
		short id = packet.ReadInt16();
		Account a = session.m_account;
		JewelryInfo jewel = a.m_jewelrys.GetJewelryInfo(id);
		NetErrorDefine result = jewel == null || jewel.IsActivate() == false ? NetErrorDefine.InvalidJewelry
			: jewel.IsMaxLevel() ? NetErrorDefine.MaxLevel : Pay(a.m_playerInfo, false, jewel.GetCoinForLevelUp());
		SendPacket reply = Create(GameClientProtocol.JEWELRY_LEVELUP);
		reply.Write((byte)result);
		if (result == NetErrorDefine.Success)
		{
			jewel.IncreaseLevel();
			reply.Write(a.m_playerInfo.m_coin);
			reply.Write(id);
			reply.Write(jewel);
		}
		session.Send(reply);
	}

	// In: u8 type (0 coin, 1 cash), i16 jewel, i16 jewel: two owned jewels of one grade at their top
	// level (else InvalidJewelry), below the top grade (else MaxGrade). As PET_MIX; the two leave
	// their slots. Out: result [i32 cash, i64 coin, i16 jewel, JewelryInfo, i16 jewel, JewelryInfo,
	// i16 result, JewelryInfo, JewelrySlot, i32 (0)].
	[Handler(GameClientProtocol.JEWELRY_MIX)]
	static void OnJewelryMix(Session session, ReceivePacket packet)
	{
		bool cash = packet.ReadByte() == 1;
		short id1 = packet.ReadInt16(), id2 = packet.ReadInt16();
		Account a = session.m_account;
		JewelryInfo jewel1 = a.m_jewelrys.GetJewelryInfo(id1), jewel2 = a.m_jewelrys.GetJewelryInfo(id2);
		List<JewelryInfo> candidates = new List<JewelryInfo>();
		NetErrorDefine result = NetErrorDefine.InvalidJewelry;
		if (id1 != id2 && jewel1 != null && jewel2 != null && jewel1.IsMaxLevel() && jewel2.IsMaxLevel() && jewel1.m_jewelryData.m_grade == jewel2.m_jewelryData.m_grade)
		{
			byte grade = (byte)(jewel1.m_jewelryData.m_grade + 1);
			if (jewel1.m_jewelryData.IsMaxGrade()) result = NetErrorDefine.MaxGrade;
			else
			{
				a.m_jewelrys.GetNoMaxLevelJewelryAtGrade(grade, grade, candidates);
				result = candidates.Count == 0 ? NetErrorDefine.AlreadyMaxLevelAtGrade : Pay(a.m_playerInfo, cash, cash ? jewel1.GetCashForMix() : jewel1.GetCoinForMix());
			}
		}
		SendPacket reply = Create(GameClientProtocol.JEWELRY_MIX);
		reply.Write((byte)result);
		if (result == NetErrorDefine.Success)
		{
			JewelrySlot slot = a.m_jewelrys.m_jewelrySlot;
			slot.Remove(id1);
			slot.Remove(id2);
			jewel1.Reset();
			jewel2.Reset();
			JewelryInfo made = candidates[Randomize.RandomRange(0, candidates.Count)];
			if (made.Activate() == false) made.IncreaseLevel();
			reply.Write(a.m_playerInfo.m_cash);
			reply.Write(a.m_playerInfo.m_coin);
			reply.Write(id1);
			reply.Write(jewel1);
			reply.Write(id2);
			reply.Write(jewel2);
			reply.Write(made.m_jewelryData.m_jewelry);
			reply.Write(made);
			reply.Write(slot);
			reply.Write(0);
		}
		session.Send(reply);
	}

	// In: u8 slot, i16 jewel: an owned jewel into an open slot (else InvalidJewelry).
	// Out: result [JewelrySlot].
	[Handler(GameClientProtocol.JEWELRY_SLOT_EQUIP)]
	static void OnJewelrySlotEquip(Session session, ReceivePacket packet)
	{
		byte index = packet.ReadByte();
		short id = packet.ReadInt16();
		Jewelrys jewelrys = session.m_account.m_jewelrys;
		bool ok = jewelrys.isHaveJewelry(id) && jewelrys.m_jewelrySlot.SetSlot(index, id);
		SendPacket reply = Create(GameClientProtocol.JEWELRY_SLOT_EQUIP);
		reply.Write((byte)(ok ? NetErrorDefine.Success : NetErrorDefine.InvalidJewelry));
		if (ok) reply.Write(jewelrys.m_jewelrySlot);
		session.Send(reply);
	}

	// In: i16 jewel. One more slot for JewelrySlot's cash price (AlreadyFullJewelrySlot at 3), the
	// jewel (if owned) put in it. Out: result [JewelrySlot, i32 cash].
	[Handler(GameClientProtocol.JEWELRY_SLOT_BUY)]
	static void OnJewelrySlotBuy(Session session, ReceivePacket packet)
	{
		short id = packet.ReadInt16();
		Account a = session.m_account;
		JewelrySlot slot = a.m_jewelrys.m_jewelrySlot;
		NetErrorDefine result = slot.IsFull() ? NetErrorDefine.AlreadyFullJewelrySlot : Pay(a.m_playerInfo, true, slot.GetIncreaseSlotCost());
		SendPacket reply = Create(GameClientProtocol.JEWELRY_SLOT_BUY);
		reply.Write((byte)result);
		if (result == NetErrorDefine.Success)
		{
			slot.IncreaseSlot();
			if (a.m_jewelrys.isHaveJewelry(id)) slot.SetSlot((byte)(slot.m_slotCount - 1), id);
			reply.Write(slot);
			reply.Write(a.m_playerInfo.m_cash);
		}
		session.Send(reply);
	}

	// In: i16 jewel: one not owned and on limited sale (else InvalidJewelry), for its cash price.
	// Out: result [i32 cash, i16 jewel, JewelryInfo].
	[Handler(GameClientProtocol.JEWELRY_LIMITEDBUY)]
	static void OnJewelryLimitedBuy(Session session, ReceivePacket packet)
	{
		short id = packet.ReadInt16();
		Account a = session.m_account;
		JewelryInfo jewel = a.m_jewelrys.GetJewelryInfo(id);
		NetErrorDefine result = jewel == null || jewel.IsActivate() || jewel.m_jewelryData.IsLimitedSale() == false ? NetErrorDefine.InvalidJewelry
			: Pay(a.m_playerInfo, true, jewel.m_jewelryData.m_limitedSaleCashPrice);
		SendPacket reply = Create(GameClientProtocol.JEWELRY_LIMITEDBUY);
		reply.Write((byte)result);
		if (result == NetErrorDefine.Success)
		{
			jewel.Activate();
			reply.Write(a.m_playerInfo.m_cash);
			reply.Write(id);
			reply.Write(jewel);
		}
		session.Send(reply);
	}
}
