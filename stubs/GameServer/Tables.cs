// Stand-in for the game's server: the game tables, made with the project's own Server classes (plain values).
using System;
using System.Collections.Generic;
using Server;
using VallaDor;

static class Tables
{
	// Fills the server's ServerData once: characters 0-12, pets 0-20, jewelry 0-20, boosts 0-5,
	// missions, the shops (cash types 0-12), the events.
	public static void Build()
	{
		ServerData data = ServerData.Instance;
		if (data.m_charactersData.m_characterDataList.Count > 0) return;

		for (short i = 0; i <= 12; ++i)
		{
			CharacterData character = new CharacterData(i);
			// Character 12 is the trial (event) character.
			character.SetInfo("Character " + i, string.Empty, true, 20 * i, 10000 * i, 0, 0, i == 12, Display.DisplayType.None);
			data.m_charactersData.m_characterDataList.Add(i, character);
		}
		for (short i = 0; i <= 20; ++i)
		{
			// Grades 1-5, five of each and the last at the top grade, on limited sale for 30 cash.
			PetData pet = new PetData(i);
			pet.SetInfo(true, "Pet " + i, (byte)(1 + i / 5), i == 20, new DateTime(2100, 1, 1), 30, Display.DisplayType.None);
			data.m_petsData.m_petDataList.Add(i, pet);
			JewelryData jewelry = new JewelryData(i);
			jewelry.SetInfo("Jewelry " + i, string.Empty, (byte)(1 + i / 5), true, i == 20, new DateTime(2100, 1, 1), 30, Display.DisplayType.None);
			data.m_jewelrysData.m_jewelryDataMap.Add(i, jewelry);
		}
		// Boosts 0-5 are bought in the lobby; 100 (the relay runner) and 101 are used in the run.
		// The relay runner costs 5 sapphires, as the relay dialog offers it; the others coins.
		foreach (short i in new short[] { 0, 1, 2, 3, 4, 5, 100, 101 })
		{
			BoostData boost = new BoostData(i);
			boost.SetInfo(i < 100 ? BoostData.UseType.Shop : BoostData.UseType.InGame, "Boost " + i, string.Empty, i == 100 ? PresentInfo.Type.Cash : PresentInfo.Type.Coin, i == 100 ? 5 : 1000 * (i % 100 + 1), Display.DisplayType.None);
			data.m_boostsData.m_boostDataList.Add(i, boost);
		}

		AddMission(1, MissionData.Type.Daily, MissionData.Condition.ONE_GAME_RUN_DISTANCE_500, 500);
		AddMission(2, MissionData.Type.Daily, MissionData.Condition.ONE_GAME_TAKE_COIN_500, 500);
		// The game tutorial, the two lobby tutorials (pets, jewelry), the store review and the two boasts.
		AddMission(136, MissionData.Type.Once, MissionData.Condition.TUTORIAL_GAME_PLAY, 1000);
		AddMission(146, MissionData.Type.Once, MissionData.Condition.TUTORIAL_PET_MIX, 1000);
		AddMission(147, MissionData.Type.Once, MissionData.Condition.TUTORIAL_JEWELRY_GAMBLE, 1000);
		AddMission(148, MissionData.Type.Once, MissionData.Condition.WRITE_MARKET_REVIEW, 5, PresentInfo.Type.Cash); // the review pays 5 sapphires, as the lobby asks
		AddMission((short)MissionData.Index.Captain1, MissionData.Type.Once, MissionData.Condition.BOAST_WECHAT, 1000);
		AddMission((short)MissionData.Index.Captain2, MissionData.Type.Once, MissionData.Condition.BOAST_WEIBO, 1000);

		ShopData shop = data.m_shopData;
		for (byte platform = 0; platform < (byte)CashPlatform.Platform.Count; ++platform)
		{
			shop.m_cashPlatform.Add(new CashPlatform((CashPlatform.Platform)platform, true));
			shop.m_cash.Add(new List<Cash>());
			for (byte type = 0; type <= (byte)Cash.TYPE.CASH_DISCOUNT4; ++type)
			{
				double price;
				int cash;
				shop.GetCashShop(type, "USD", out price, out cash);
				AddCash(platform, type, Cash.PayType.Normal, (short)cash, price, true, true);
			}
			// 5 is the monthly pack (Item30; its sapphires come 5 a day, UserCash). 6 and 7, which the
			// client names only among the types China Mobile refuses, buy nothing here and stay off.
			AddCash(platform, 5, Cash.PayType.Monthly, UserCash.m_cashReward, 30, true, true);
			AddCash(platform, 6, Cash.PayType.Normal, 0, 0, false, false);
			AddCash(platform, 7, Cash.PayType.Normal, 0, 0, false, false);
			// 8-12 buy what BillingManager names them for, priced as the item and not in the shop list:
			// characters 6, 9 and 11, the relay runner (boost 100) and the trial character 12.
			short[] items = { 6, 9, 11, 100, 12 };
			for (int i = 0; i < items.Length; ++i)
				AddCash(platform, (byte)(8 + i), Cash.PayType.Normal, 0, items[i] == 100 ? data.m_boostsData.m_boostDataList[100].m_coinCost : data.m_charactersData.m_characterDataList[items[i]].m_cashCost, true, false);
		}
		for (byte type = 0; type <= (byte)Coin.TYPE.COIN_DISCOUNT4; ++type)
		{
			int price;
			long coin;
			shop.GetCoinShop(type, out price, out coin);
			shop.m_coin.Add(new Coin(type, (int)coin, price, Display.DisplayType.None));
		}
		for (byte type = 0; type <= (byte)Heart.TYPE.HEART_DISCOUNT4; ++type)
		{
			int price, heart;
			shop.GetHeartShop(type, out price, out heart);
			shop.m_heart.Add(new Heart(type, heart, price, Display.DisplayType.None));
		}

		// Every event (Index Experience to GambleJewelry), none running (off). EventDatas keeps its
		// rewards private with no way to add one, so one empty reward is read from its layout.
		ReceivePacket rewards = GameServer.Copy(w => { w.Write(1); w.Write(new EventReward(0)); w.Write(0); });
		data.m_eventData.ReadFromPacket(rewards);
		rewards.Release();
		for (short i = (short)EventData.Index.Experience; i < (short)EventData.Index.Count; ++i)
			data.m_eventData.EventData.Add(new EventData(i, EventData.PeriodType.Fixed, EventData.PerformType.NoLimit, DateTime.MinValue, DateTime.MinValue, TimeSpan.Zero, TimeSpan.Zero, 0, 0, false));
	}

	// A cash pack of the shop; shown: in the shop's list.
	static void AddCash(byte platform, byte type, Cash.PayType pay, short cash, double price, bool enable, bool shown)
	{
		ServerData.Instance.m_shopData.m_cash[platform].Add(new Cash(platform, type, type, pay, cash, "cash" + type, "USD", price, enable, false, shown, Display.DisplayType.None, new PresentInfo[] { new PresentInfo(), new PresentInfo() }));
	}

	static void AddMission(short id, MissionData.Type type, MissionData.Condition condition, int coin, PresentInfo.Type present = PresentInfo.Type.Coin)
	{
		MissionData mission = new MissionData();
		mission.SetInfo(id, type, "Mission " + id, condition.ToString(), true, -1, condition, 1, new PresentInfo(present, 0, coin), new ScheduleDateTime(), -1, false);
		ServerData.Instance.m_missionsData.m_missionDataMap.Add(id, mission);
	}

	// Attendance rewards: 3 weeks of 7 days, coins rising by the day; day d (1-7) takes entry d (the
	// calendar and Day7Item read [date] and [7]), so a week holds 8. AttendReward keeps its table
	// private with no way to fill it, so its layout (i32 weeks, then i32 days and the presents) is
	// written here.
	public static void WriteAttendReward(SendPacket packet)
	{
		packet.Write(Attend.m_attendWeekCount);
		for (int week = 0; week < Attend.m_attendWeekCount; ++week)
		{
			packet.Write(Attend.m_attendWeekDayCount + 1);
			for (int day = 0; day <= Attend.m_attendWeekDayCount; ++day)
				packet.Write(AttendReward(week, day));
		}
	}

	public static PresentInfo AttendReward(int week, int day)
	{
		return new PresentInfo(PresentInfo.Type.Coin, 0, 100 * (day + 1));
	}
}
