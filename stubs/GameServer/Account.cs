// Stand-in for the game's server: one in-memory account per user id, made new on its first login.
using System;
using System.Collections.Generic;
using Server;

/// <summary>
/// A player's state, held in the project's own Server classes and sent as they write themselves.
/// </summary>
public partial class Account
{
	static readonly Dictionary<string, Account> s_accounts = new Dictionary<string, Account>();

	public readonly PlayerInfo m_playerInfo = new PlayerInfo();
	public readonly LastWeekRankInfo m_lastWeekRankInfo = new LastWeekRankInfo();
	public readonly Friends m_friends = new Friends();
	public readonly GuardianAngels m_guardianAngels = new GuardianAngels();
	public readonly Characters m_characters = new Characters();
	public readonly Pets m_pets = new Pets();
	public readonly Jewelrys m_jewelrys = new Jewelrys();
	public readonly Boosts m_boosts = new Boosts();
	public readonly Missions m_missions = new Missions();
	public readonly InviteEventData m_inviteEventData = new InviteEventData();
	public readonly GambleData m_gamble = new GambleData();
	public readonly EventInfos m_eventInfos = new EventInfos();
	public readonly Attend m_attend = new Attend();
	public readonly UserCashRemain m_userCashRemain = new UserCashRemain();
	public readonly UserCash m_userCash = new UserCash();
	public readonly UserBuy m_userBuy = new UserBuy();

	// A new player: level 1, 5000 coins, 5 hearts, 10 cash, the first character and pet (a run
	// always has one), one friend delete, no last week to show. The game's tutorial run (mission
	// 136) counts as played, so a login goes on to the Lobby.
	Account(string userID, string nickname)
	{
		m_playerInfo.SetGuid(Guid.NewGuid());
		m_playerInfo.SetID(userID);
		m_playerInfo.SetInfo(nickname, 1, 0, 5000, 5, 10, 0, 0, 0, 0, -1, 0, 1, 1, 1, string.Empty, 0, -1, ServerData.GetTime(), 0, 0, true, false, ServerData.GetTime());
		m_characters.GetCharInfo(0).Open(true);
		m_characters.GetCharInfo(0).Activate();
		m_pets.GetPetInfo(0).Activate();
		m_playerInfo.m_pet = 0;
		m_playerInfo.SetFriendDeleteRemainCount(1);
		GameServer.SeenLastWeek(m_lastWeekRankInfo);
		m_missions.GetMissionInfo(136).SetInfo(1, ServerData.GetTime());
	}

	// The account of this user id, made on first login.
	public static Account Login(string userID, string nickname)
	{
		lock (s_accounts)
		{
			Account account;
			if (!s_accounts.TryGetValue(userID, out account)) s_accounts.Add(userID, account = new Account(userID, nickname));
			return account;
		}
	}

	public static Account Find(string userID)
	{
		lock (s_accounts)
		{
			Account account;
			s_accounts.TryGetValue(userID, out account);
			return account;
		}
	}

	internal static int Count { get { lock (s_accounts) return s_accounts.Count; } }

	internal static void Clear() { lock (s_accounts) s_accounts.Clear(); }
}
