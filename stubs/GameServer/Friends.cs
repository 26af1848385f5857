// Stand-in for the game's server: friends (GIVE_HEART, FRIEND_INSERT, FRIEND_SEARCH, FRIEND_DELETE, FRIEND_REQUEST, FRIEND_RECOMMAND, SHAKE_INSERT, SHAKE_LIST) and the FRIEND_LIST push.
using System;
using System.Collections.Generic;
using System.Linq;
using Server;
using VallaDor;

public partial class Account
{
	// The connection of the last login or shake, to tell it when a friend is made; and when it shook.
	public Session m_session;
	public DateTime m_shakeTime;

	public static List<Account> All() { lock (s_accounts) return s_accounts.Values.Distinct().ToList(); }

	public static Account FindByGuid(Guid guid) { return All().Find(a => a.m_playerInfo.m_guid == guid); }

	// The account of this user id or nickname.
	public static Account Search(string text) { return All().Find(a => a.m_playerInfo.m_id == text || a.m_playerInfo.m_nickname == text); }

	public bool Invited(Account by) { return m_mails.m_mailList.Any(m => m.m_type == MailInfo.Type.InviteFriend && m.m_senderGuid == by.m_playerInfo.m_guid); }

	public static void Befriend(Account a, Account b)
	{
		a.m_friends.m_friendList.Add(new Friend(b, FriendInfo.FriendType.Normal));
		b.m_friends.m_friendList.Add(new Friend(a, FriendInfo.FriendType.Normal));
	}

	// How another account shows to this one: a friend, asked already, or one to add.
	public Friend Show(Account other)
	{
		FriendInfo.FriendType type = m_friends.GetFriendInfo(other.m_playerInfo.m_guid) != null ? FriendInfo.FriendType.Normal
			: other.Invited(this) ? FriendInfo.FriendType.Requesting : FriendInfo.FriendType.Recommand;
		return new Friend(other, type);
	}
}

/// <summary>
/// An entry of an account's friend list, written with the friend's account as it is now (level,
/// weekly points, last run); the heart sent to it is the entry's own.
/// </summary>
public class Friend : FriendInfo
{
	public readonly Account m_account;

	public Friend(Account account, FriendType type)
	{
		m_account = account;
		Init();
		m_friendType = type;
		Refresh();
	}

	public void Refresh()
	{
		PlayerInfo p = m_account.m_playerInfo;
		SetInfo(p.m_guid, p.m_id, p.m_nickname, p.m_level, p.m_weekGamePoint, p.m_bestGamePoint, p.m_totalRank, p.m_pictureURL, m_lastHeartDateTime, m_lastUseDateTime, p.m_lastPlayCharType, p.m_lastPlayCharName, p.m_lastPlayPetType, p.m_lastWeekGamePoint, m_friendType);
	}

	public override void WriteToPacket(SendPacket packet)
	{
		Refresh();
		base.WriteToPacket(packet);
	}
}

public static partial class GameServer
{
	// FRIEND_LIST: the account's friends in pages of 50, as FRIEND_INFO at login.
	static void SendFriendList(Session session)
	{
		int offset = 0;
		bool more;
		do
		{
			SendPacket page = Create(GameClientProtocol.FRIEND_LIST);
			more = session.m_account.m_friends.Write(page, ref offset);
			session.Send(page);
		} while (more);
	}

	// In: guid friend. A heart (one in 6 hours a friend) goes to the friend's mailbox. Out: result
	// (UserNotFound: no such friend; Unknown: sent too soon), guid.
	[Handler(GameClientProtocol.GIVE_HEART)]
	static void OnGiveHeart(Session session, ReceivePacket packet)
	{
		Guid guid = packet.ReadGuid();
		Friend friend = session.m_account.m_friends.GetFriendInfo(guid) as Friend;
		NetErrorDefine result = friend == null ? NetErrorDefine.UserNotFound : friend.PossibleGiveHeart() ? NetErrorDefine.Success : NetErrorDefine.Unknown;
		if (result == NetErrorDefine.Success)
		{
			friend.ResetLastHeartDateTime();
			friend.m_account.Mail(session.m_account, MailInfo.Type.User, string.Empty, new PresentInfo(PresentInfo.Type.Heart, 0, 1));
		}
		SendPacket reply = Create(GameClientProtocol.GIVE_HEART);
		reply.Write((byte)result);
		reply.Write(guid);
		session.Send(reply);
	}

	// In: guid user. A friend request goes to the user's mailbox. Out: result, guid.
	[Handler(GameClientProtocol.FRIEND_INSERT)]
	static void OnFriendInsert(Session session, ReceivePacket packet)
	{
		Guid guid = packet.ReadGuid();
		Account a = session.m_account, b = Account.FindByGuid(guid);
		NetErrorDefine result = b == null || b == a ? NetErrorDefine.UserNotFound
			: a.m_friends.GetFriendInfo(guid) != null ? NetErrorDefine.AlreadyFriend
			: b.Invited(a) ? NetErrorDefine.AlreadyFriendRequest
			: a.m_friends.IsFriendFull ? NetErrorDefine.FriendFull : NetErrorDefine.Success;
		if (result == NetErrorDefine.Success) b.Mail(a, MailInfo.Type.InviteFriend, string.Empty, null);
		SendPacket reply = Create(GameClientProtocol.FRIEND_INSERT);
		reply.Write((byte)result);
		reply.Write(guid);
		session.Send(reply);
	}

	// In: str user id or nickname. Out (always): result (UserNotFound), FriendInfo (empty when not
	// found).
	[Handler(GameClientProtocol.FRIEND_SEARCH)]
	static void OnFriendSearch(Session session, ReceivePacket packet)
	{
		Account b = Account.Search(packet.ReadString());
		FriendInfo found = new FriendInfo();
		found.Init();
		SendPacket reply = Create(GameClientProtocol.FRIEND_SEARCH);
		reply.Write((byte)(b == null ? NetErrorDefine.UserNotFound : NetErrorDefine.Success));
		reply.Write(b == null ? found : session.m_account.Show(b));
		session.Send(reply);
	}

	// In: guid friend. Both leave each other's list, spending the day's one delete. Out (always):
	// result, guid, i16 deletes left; the FRIEND_LIST first.
	[Handler(GameClientProtocol.FRIEND_DELETE)]
	static void OnFriendDelete(Session session, ReceivePacket packet)
	{
		Guid guid = packet.ReadGuid();
		Account a = session.m_account;
		PlayerInfo p = a.m_playerInfo;
		Friend friend = a.m_friends.GetFriendInfo(guid) as Friend;
		NetErrorDefine result = friend == null ? NetErrorDefine.Unknown
			: p.m_friendDeleteRemainCount <= 0 ? NetErrorDefine.FriendDeleteCountOver : NetErrorDefine.Success;
		if (result == NetErrorDefine.Success)
		{
			a.m_friends.m_friendList.Remove(friend);
			friend.m_account.m_friends.m_friendList.RemoveAll(f => f.m_guid == p.m_guid);
			p.SetFriendDeleteRemainCount((short)(p.m_friendDeleteRemainCount - 1));
			SendFriendList(session);
		}
		SendPacket reply = Create(GameClientProtocol.FRIEND_DELETE);
		reply.Write((byte)result);
		reply.Write(guid);
		reply.Write(p.m_friendDeleteRemainCount);
		session.Send(reply);
	}

	// In: guid user met by shaking. When that user has asked too, the two become friends and both
	// get FRIEND_COMPLETE and their FRIEND_LIST; else the request goes to the user's mailbox. Out:
	// result (UserNotFound, FriendFull, FriendFullOther), guid.
	[Handler(GameClientProtocol.FRIEND_REQUEST)]
	static void OnFriendRequest(Session session, ReceivePacket packet)
	{
		Guid guid = packet.ReadGuid();
		Account a = session.m_account, b = Account.FindByGuid(guid);
		NetErrorDefine result = b == null || b == a ? NetErrorDefine.UserNotFound
			: a.m_friends.IsFriendFull ? NetErrorDefine.FriendFull
			: b.m_friends.IsFriendFull ? NetErrorDefine.FriendFullOther : NetErrorDefine.Success;
		bool ask = result == NetErrorDefine.Success && a.m_friends.GetFriendInfo(guid) == null;
		bool complete = ask && a.Invited(b);
		if (complete)
		{
			a.m_mails.m_mailList.Where(m => m.m_type == MailInfo.Type.InviteFriend && m.m_senderGuid == guid).ToList().ForEach(m => a.m_mails.RemoveMail(m.m_guid));
			Account.Befriend(a, b);
		}
		else if (ask && !b.Invited(a)) b.Mail(a, MailInfo.Type.InviteFriend, string.Empty, null);
		SendPacket reply = Create(GameClientProtocol.FRIEND_REQUEST);
		reply.Write((byte)result);
		reply.Write(guid);
		session.Send(reply);
		if (complete)
		{
			Completed(session, b);
			if (b.m_session != null && !b.m_session.m_closed && b.m_session.m_account == b) Completed(b.m_session, a);
		}
	}

	static void Completed(Session session, Account friend)
	{
		SendPacket packet = Create(GameClientProtocol.FRIEND_COMPLETE);
		packet.Write((byte)NetErrorDefine.Success);
		packet.Write(friend.m_playerInfo.m_guid);
		session.Send(packet);
		SendFriendList(session);
	}

	// In: str id of the user who recommended the game (once an account). Out: result
	// (AlreadyRecommand, RecommandFriendNotFound).
	[Handler(GameClientProtocol.FRIEND_RECOMMAND)]
	static void OnFriendRecommand(Session session, ReceivePacket packet)
	{
		Account a = session.m_account, b = Account.Find(packet.ReadString());
		NetErrorDefine result = a.m_playerInfo.m_friendRecommand == false ? NetErrorDefine.AlreadyRecommand
			: b == null || b == a ? NetErrorDefine.RecommandFriendNotFound : NetErrorDefine.Success;
		if (result == NetErrorDefine.Success) a.m_playerInfo.SetFriendRecommand(false);
		SendPacket reply = Create(GameClientProtocol.FRIEND_RECOMMAND);
		reply.Write((byte)result);
		session.Send(reply);
	}

	// The account shakes now. Out: nothing.
	[Handler(GameClientProtocol.SHAKE_INSERT)]
	static void OnShakeInsert(Session session, ReceivePacket packet)
	{
		session.m_account.m_session = session;
		session.m_account.m_shakeTime = ServerData.GetTime();
		session.Send(Create(GameClientProtocol.SHAKE_INSERT));
	}

	// Out: u16 n, the other accounts that shook in the last 10 seconds.
	[Handler(GameClientProtocol.SHAKE_LIST)]
	static void OnShakeList(Session session, ReceivePacket packet)
	{
		Account a = session.m_account;
		List<Account> shaking = Account.All().FindAll(b => b != a && ServerData.GetTime() - b.m_shakeTime < TimeSpan.FromSeconds(10));
		SendPacket reply = Create(GameClientProtocol.SHAKE_LIST);
		reply.Write((ushort)shaking.Count);
		foreach (Account b in shaking) reply.Write(a.Show(b));
		session.Send(reply);
	}
}
