// Stand-in for the game's server: the mailbox (MAIL_INFO, READ_MAIL, READ_ALL_MAIL) and the presents it pays out (GIVE_PRESENT).
using System;
using System.Collections.Generic;
using Server;
using VallaDor;

public partial class Account
{
	public readonly Mails m_mails = new Mails();

	// Puts a mail in this account's box; sender null is the game itself.
	public void Mail(Account sender, MailInfo.Type type, string message, PresentInfo present)
	{
		PlayerInfo from = sender == null ? new PlayerInfo() : sender.m_playerInfo;
		MailInfo mail = new MailInfo();
		mail.SetInfo(Guid.NewGuid(), type, message, from.m_guid, from.m_nickname, from.m_pictureURL, ServerData.GetTime(), present);
		m_mails.InsertMail(mail);
	}
}

public static partial class GameServer
{
	// Out: Mails.
	[Handler(GameClientProtocol.MAIL_INFO)]
	static void OnMailInfo(Session session, ReceivePacket packet)
	{
		Push(session, GameClientProtocol.MAIL_INFO, session.m_account.m_mails);
	}

	// In: guid mail, bool accept (a friend request). The mail leaves the box, its present is paid and
	// an accepted request makes the two friends. Out: result (InvalidMail when the box doesn't hold
	// it), guid [bool reward mail (none)].
	[Handler(GameClientProtocol.READ_MAIL)]
	static void OnReadMail(Session session, ReceivePacket packet)
	{
		Guid guid = packet.ReadGuid();
		bool accept = packet.ReadBoolean();
		Account a = session.m_account;
		MailInfo mail = a.m_mails.GetMailInfo(guid);
		if (mail != null) Read(session, mail, accept);
		SendPacket reply = Create(GameClientProtocol.READ_MAIL);
		reply.Write((byte)(mail == null ? NetErrorDefine.InvalidMail : NetErrorDefine.Success));
		reply.Write(guid);
		if (mail != null) reply.Write(false);
		session.Send(reply);
	}

	// Every mail but the friend requests (they wait for an answer) is read. Out: AlreadyReadMail when
	// there was none, else Success and the Mails left.
	[Handler(GameClientProtocol.READ_ALL_MAIL)]
	static void OnReadAllMail(Session session, ReceivePacket packet)
	{
		Account a = session.m_account;
		List<MailInfo> mails = new List<MailInfo>(a.m_mails.m_mailList);
		mails.RemoveAll(m => m.m_type == MailInfo.Type.InviteFriend);
		foreach (MailInfo mail in mails) Read(session, mail, false);
		SendPacket reply = Create(GameClientProtocol.READ_ALL_MAIL);
		reply.Write((byte)(mails.Count == 0 ? NetErrorDefine.AlreadyReadMail : NetErrorDefine.Success));
		if (mails.Count > 0) reply.Write(a.m_mails);
		session.Send(reply);
	}

	// Takes the mail out of the box and pays its present, or befriends its sender when accepted:
	// both get their FRIEND_LIST (the sender if logged in).
	static void Read(Session session, MailInfo mail, bool accept)
	{
		Account a = session.m_account;
		a.m_mails.RemoveMail(mail.m_guid);
		if (mail.m_presentInfo != null) Give(session, PresentInfo.PresentType.Mail, mail.m_presentInfo);
		Account sender = Account.FindByGuid(mail.m_senderGuid);
		if (mail.m_type == MailInfo.Type.InviteFriend && accept && sender != null && a.m_friends.GetFriendInfo(sender.m_playerInfo.m_guid) == null)
		{
			Account.Befriend(a, sender);
			SendFriendList(session);
			if (sender.m_session != null && !sender.m_session.m_closed && sender.m_session.m_account == sender) SendFriendList(sender.m_session);
		}
	}

	// Credits a present to the account and tells the client. GIVE_PRESENT: u8 why, PresentInfo, then
	// the new balance or item of its kind (a boost the account lacks gets nothing).
	static void Give(Session session, PresentInfo.PresentType why, PresentInfo present)
	{
		Account a = session.m_account;
		PlayerInfo p = a.m_playerInfo;
		SendPacket packet = Create(GameClientProtocol.GIVE_PRESENT);
		packet.Write((byte)why);
		packet.Write(present);
		switch (present.m_type)
		{
			case PresentInfo.Type.Coin: p.IncreaseCoin(present.GetCoin()); packet.Write(p.m_coin); break;
			case PresentInfo.Type.Heart: p.IncreaseHeart(present.GetHeart()); packet.Write(p.m_heart); break;
			case PresentInfo.Type.Cash: p.IncreaseCash(present.GetCash()); packet.Write(p.m_cash); break;
			case PresentInfo.Type.PresentPoint: p.IncreasePresentPoint(present.GetPresentPoint()); packet.Write(p.m_presentPoint); break;
			case PresentInfo.Type.Boost:
				short id, count;
				present.GetBoost(out id, out count);
				BoostInfo boost = a.m_boosts.GetBoostInfo(id);
				if (boost != null && boost.IncreaseCount(count)) packet.Write(boost);
				break;
			case PresentInfo.Type.PetGamble:
			case PresentInfo.Type.JewelryGamble:
				int[] draws = present.m_type == PresentInfo.Type.PetGamble ? p.m_petGambleCount : p.m_jewelryGambleCount;
				draws[present.m_subType] += present.m_count;
				packet.Write((short)present.m_subType);
				packet.Write(draws[present.m_subType]);
				break;
		}
		session.Send(packet);
	}
}
