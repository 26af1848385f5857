extern alias GameServer;
using System;
using Server;
using UnityEngine;
using Xunit;
using Account = GameServer::Account;
using ServerMail = GameServer::Server.MailInfo;
using ServerPresent = GameServer::Server.PresentInfo;

/// <summary>
/// The lobby's social and economy jobs (attendance, missions, friends, mail, shop, gift draw, board,
/// hearts): the GameNetClient request each dialog makes, the stand-in's reply, the client's handler
/// and its account after it.
/// </summary>
[Collection("Server")]
public class SocialJobTests
{
	/// <summary>
	/// Set in the constructor after the engine reset; every test sends its requests through this
	/// one client.
	/// </summary>
	readonly GameNetClient m_client;

	/// <summary>
	/// Taking the fixture makes xUnit start the shared server before the first test; this
	/// constructor then runs again before each test.
	/// </summary>
	public SocialJobTests(ServerFixture server)
	{
		EngineHost.Reset();
		PlayerPrefs.SetString("ServerHost", "127.0.0.1");
		m_client = ApplicationManager.Instance.m_gameNetClient;
	}

	// Runs frames until the reply's handler has run; the result it read.
	NetErrorDefine Request(Action<GameNetClient.RequestInfo> send)
	{
		// Nullable so that "no reply yet" differs from every NetErrorDefine value, Success
		// included.
		NetErrorDefine? result = null;
		send(new GameNetClient.RequestInfo(r => result = r, false, false));
		// Fails the test when no reply comes within the limit, so result.Value is never read while
		// null.
		Assert.True(EngineHost.RunUntil(() => result != null, 10));
		return result.Value;
	}

	// The engine's part for a lobby object a handler looks up by name: an inactive child of "UI Root".
	static GameObject Ui(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		// Reuses a UI Root made earlier in the test, so every Ui object in a test shares one
		// parent.
		go.transform.parent = (GameObject.Find("UI Root") ?? new GameObject("UI Root")).transform;
		return go;
	}

	// A community reward, sent as the KTPlay SDK's native side sends it, goes through the game's
	// KTPlayManager (EVENT_REWARD, then MAIL_INFO) to the mailbox; reading the mail credits it.
	[Fact]
	public void KTPlayRewardArrivesInTheMailbox()
	{
		ServerCollection.Login(a => { });
		long coin = m_client.m_playerInfo.m_coin;
		KTPlayManager manager = KTPlayManager.Instance;
		EngineHost.Step(); // its Start sets the SDK's callbacks

		// The payload holds one reward of 300 coins, the amount the mail below is checked for.
		KTPlay.ReceiveNativeMessage("{\"event\":\"DidDispatchReward\",\"rewards\":[{\"name\":\"Coins\",\"typeId\":\"coin\",\"value\":300}]}");
		Assert.True(EngineHost.RunUntil(() => m_client.m_mails.m_mailList.Count == 1, 10));
		MailInfo mail = m_client.m_mails.m_mailList.First.Value;
		Assert.Equal(300, mail.m_presentInfo.GetCoin());
		// Delivery alone credits nothing; the balance moves only when the mail is read.
		Assert.Equal(coin, m_client.m_playerInfo.m_coin);
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestReadMail(r, mail.m_guid)));
		Assert.Equal(coin + 300, m_client.m_playerInfo.m_coin);
	}

	[Fact]
	public void AttendanceCountsTheDayAndItsRewardIsReadFromTheMailbox()
	{
		ServerCollection.Login(a => { });
		long coin = m_client.m_playerInfo.m_coin;

		// RequestAttend takes no RequestInfo, so the test waits on the attendance count instead of
		// a callback.
		m_client.RequestAttend();
		Assert.True(EngineHost.RunUntil(() => m_client.m_attend.AttendCount == 1, 10));
		Assert.False(m_client.m_attend.IsAttendPossible);
		// The attendance reward comes as mail, so the mailbox is fetched before it can be read.
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestMailInfo(r)));
		MailInfo mail = Assert.Single(m_client.m_mails.m_mailList);
		// AttendReward is indexed here by the count just reached, 1.
		Assert.Equal(m_client.m_attend.AttendReward[1].m_count, mail.m_presentInfo.GetCoin());
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestReadMail(r, mail.m_guid)));
		Assert.Empty(m_client.m_mails.m_mailList);
		Assert.Equal(coin + mail.m_presentInfo.GetCoin(), m_client.m_playerInfo.m_coin);
	}

	[Fact]
	public void MailReadAllOnceThenAlreadyRead()
	{
		// The server holds two system gifts before login: 300 coins and 2 hearts.
		ServerCollection.Login(a => { a.Mail(null, ServerMail.Type.System, "Gift", new ServerPresent(ServerPresent.Type.Coin, 0, 300)); a.Mail(null, ServerMail.Type.System, "Gift", new ServerPresent(ServerPresent.Type.Heart, 0, 2)); });
		PlayerInfo p = m_client.m_playerInfo;
		long coin = p.m_coin;
		int heart = p.m_heart;

		// With no mail id, RequestReadMail reads every mail at once; the second call, with nothing
		// left, gets AlreadyReadMail.
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestReadMail(r)));
		Assert.Equal(NetErrorDefine.AlreadyReadMail, Request(r => m_client.RequestReadMail(r)));
		// Object arrays let the long coin total and the int heart count be compared in one
		// assertion.
		Assert.Equal(new object[] { coin + 300, heart + 2 }, new object[] { p.m_coin, p.m_heart });
		Assert.Empty(m_client.m_mails.m_mailList);
	}

	// The mailbox's grid (PostGrid) as it shows: a row for each mail, with its message.
	[Fact]
	public void MailboxGridShowsEachMailsMessage()
	{
		ServerCollection.Login(a => a.Mail(null, ServerMail.Type.System, "Gift", new ServerPresent(ServerPresent.Type.Coin, 0, 300)));
		GameObject grid = Ui("PostGrid");
		grid.AddComponent<UIGrid>();
		// Prefab.Make gives PostGrid an inactive PostItem template with its inspector fields
		// filled by named children.
		grid.AddComponent<PostGrid>().Item = Prefab.Make<PostItem>("PostItem");
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestMailInfo(r)));

		// Activated only after the fetch, so the grid builds from the one mail the server held.
		grid.SetActive(true);
		Assert.Equal("Gift", Assert.Single(grid.GetComponentsInChildren<PostItem>(true)).m_messageLabel.text);
	}

	[Fact]
	public void ReviewMissionIsClearedAndPaid()
	{
		ServerCollection.Login(a => { });
		Ui("ClearMissionToast").AddComponent<ClearMissionToast>();
		// Taken before the request so the same MissionInfo object is polled for completion.
		MissionInfo review = m_client.m_missions.GetMissionInfo(148);
		int cash = m_client.m_playerInfo.m_cash;

		m_client.RequestMissionAction(MissionData.Condition.WRITE_MARKET_REVIEW);
		Assert.True(EngineHost.RunUntil(() => review.IsComplete(), 10));
		Assert.Equal(cash + 5, m_client.m_playerInfo.m_cash);
	}

	[Fact]
	public void FriendIsFoundAcceptedRankedSentAHeartAndDeleted()
	{
		Account bee = null;
		// Bee is a second server account with a game result that ranks it above the player, and
		// its friend invite is mailed to the player.
		ServerCollection.Login(a => { bee = Account.Login(Guid.NewGuid().ToString("N"), "Bee"); bee.m_playerInfo.ApplyGameResult(0, 0, 300, 0, -1); a.Mail(bee, ServerMail.Type.InviteFriend, string.Empty, null); });
		Guid guid = bee.m_playerInfo.m_guid;

		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestFriendSearch(r, "Bee")));
		Assert.Equal(guid, m_client.m_friends.m_friendSearch.m_guid);
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestMailInfo(r)));
		// Reading the invite with the extra true argument makes Bee a friend, as GetFriendInfo
		// finds below.
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestReadMail(r, m_client.m_mails.m_mailList.First.Value.m_guid, true)));
		FriendInfo friend = m_client.m_friends.GetFriendInfo(guid);
		Assert.Equal(new[] { 1, 2 }, new[] { friend.m_weeklyRank, m_client.m_playerInfo.m_weeklyRank });
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestGiveHeart(r, guid)));
		Assert.False(friend.PossibleGiveHeart());
		// The heart reaches Bee as exactly one User mail on its server-side account.
		Assert.Single(bee.m_mails.m_mailList, m => m.m_type == ServerMail.Type.User);
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestFriendDelete(r, guid)));
		Assert.Null(m_client.m_friends.GetFriendInfo(guid));
		Assert.Equal(0, m_client.m_playerInfo.m_friendDeleteRemainCount);
	}

	// The lobby's weekly ranking (FriendPanel, drawn at its Start) right after login.
	[Fact]
	public void LobbyFriendListDrawsAfterLoginWithThePlayerRanked()
	{
		// Account.Befriend links the two accounts on the server, so no invite has to be read.
		ServerCollection.Login(a => { Account bee = Account.Login(Guid.NewGuid().ToString("N"), "Bee"); bee.m_playerInfo.ApplyGameResult(0, 0, 300, 0, -1); Account.Befriend(a, bee); });
		FriendPanel panel = Ui("FriendPanel").AddComponent<FriendPanel>();
		panel.Grid = Ui("Grid").AddComponent<UIGrid>();
		panel.DragPanel = Ui("DragPanel").AddComponent<UIDraggablePanel2>();
		panel.DragPanel.TemplatePrefab = FriendRow();
		panel.gameObject.SetActive(true);

		// Two rows: Bee and the player, drawn once the ranking reply has arrived.
		Assert.True(EngineHost.RunUntil(() => panel.DragPanel.List.Count == 2, 10));
		Assert.Equal(2, m_client.m_playerInfo.m_weeklyRank);
		// Row 1 is the player, second after Bee, and holds the client's own PlayerInfo object.
		Assert.Same(m_client.m_playerInfo, panel.DragPanel.List[1].Target.GetComponent<FriendItemPanel>().m_info);
	}

	// The scene's row of the friend list: a FriendItemPanel, its widgets on one object.
	static GameObject FriendRow()
	{
		FriendItemPanel item = Ui("FriendItem").AddComponent<FriendItemPanel>();
		// Every widget field points at one object, so each component type is added once and shared
		// by the fields of its kind.
		GameObject widgets = item.m_button = item.m_face = Ui("Widgets");
		item.m_background = item.m_buttonBack = item.m_rankIcon = item.m_characterSprite = item.m_petSprite = widgets.AddComponent<UISprite>();
		item.m_nameLabel = widgets.AddComponent<UILabel>();
		item.m_scoreLabel = item.m_rankLabel = widgets.AddComponent<PointLabel>();
		item.m_faceTexture = widgets.AddComponent<DownloadImg>();
		widgets.AddComponent<BoxCollider>();
		return item.gameObject;
	}

	[Fact]
	public void UnknownUserIsNotFound()
	{
		ServerCollection.Login(a => { });

		Assert.Equal(NetErrorDefine.UserNotFound, Request(r => m_client.RequestFriendInsert(r, Guid.NewGuid())));
		Assert.Equal(NetErrorDefine.UserNotFound, Request(r => m_client.RequestFriendSearch(r, "nobody")));
		// The failed search leaves the search result empty.
		Assert.Equal(Guid.Empty, m_client.m_friends.m_friendSearch.m_guid);
	}

	[Fact]
	public void CoinsAreBoughtWithCashUntilItRunsOut()
	{
		ServerCollection.Login(a => a.m_playerInfo.m_cash = 10);
		PlayerInfo p = m_client.m_playerInfo;
		long coin = p.m_coin;
		int heart = p.m_heart;

		// Coin pack 0 spends all 10 cash for 10000 coins, leaving none for heart pack 0.
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestBuyCoin(r, 0)));
		Assert.Equal(NetErrorDefine.NotEnoughCash, Request(r => m_client.RequestBuyHeart(r, 0)));
		// Cash 0, coins up by 10000, hearts unchanged: the failed heart purchase charged and
		// credited nothing.
		Assert.Equal(new object[] { 0, coin + 10000, heart }, new object[] { p.m_cash, p.m_coin, p.m_heart });
	}

	[Fact]
	public void CashPurchaseTheStoreNeverPaidCreditsNothing()
	{
		ServerCollection.Login(a => a.m_playerInfo.m_cash = 10);

		// The purchase carries no paid store receipt, so the server refuses it and cash stays at
		// the 10 set above.
		Assert.Equal(NetErrorDefine.InvalidPurchaseInfo, Request(r => m_client.RequestBuyCash(r, 0, Guid.Empty, "kitty_payment_10", "order", "token", string.Empty, string.Empty, 0)));
		Assert.Equal(10, m_client.m_playerInfo.m_cash);
	}

	[Fact]
	public void GiftPointsDrawFreeThenPaid()
	{
		ServerCollection.Login(a => a.m_playerInfo.m_presentPoint = 1000);
		// The draw's dialogs and lobby objects, made so the gamble handler finds them by name.
		Ui("PointChangeDialog").AddComponent<PointChangeDialog>();
		Ui("LastBackground");
		Ui("LobbyMain");
		Ui("LobbyTop");
		Ui("GambleResultDialog").AddComponent<GambleResultDialog>();

		// The first draw is the free one: the gamble is left waiting with 2 draws remaining.
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestPresentGamble(r, 2)));
		Assert.Equal(GambleData.GambleStatus.Wait, m_client.m_gamble.GetGambleStatus(GambleData.GambleType.PresentNormal));
		Assert.Equal(2, m_client.m_gamble.GetGambleRemainCount(GambleData.GambleType.PresentNormal));
		// The second draw is paid and spends all 1000 gift points.
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestPresentGamble(r, 0)));
		Assert.Equal(0, m_client.m_playerInfo.m_presentPoint);
	}

	[Fact]
	public void MessageIsPaidForAndShownOnTheBoard()
	{
		ServerCollection.Login(a => { });
		long coin = m_client.m_playerInfo.m_coin;

		// No callback is passed, so the test waits for coins to fall by exactly the board's
		// register cost.
		m_client.RequestRegisterDisplayBoard("Hello runners");
		Assert.True(EngineHost.RunUntil(() => m_client.m_playerInfo.m_coin == coin - ServerData.Instance.m_displayBoard.m_registerCost, 10));
		m_client.RequestDisplayBoardInfo();
		// The flag marks the board's reply; its list is then checked for the new message.
		Assert.True(EngineHost.RunUntil(() => m_client.m_receivedDisplayText, 10));
		Assert.Contains(ServerData.Instance.m_displayBoard.m_displayInfoList, d => d.m_message == "Hello runners");
	}

	[Fact]
	public void HeartsRefillOverTime()
	{
		// Three hearts, with the last heart time set 31 minutes back, so the client is expected to
		// refill the two missing hearts to 5 within the limit.
		ServerCollection.Login(a => { a.m_playerInfo.m_heart = 3; a.m_playerInfo.m_lastHeartDateTime = a.m_playerInfo.m_lastHeartDateTime.AddMinutes(-31); });

		Assert.True(EngineHost.RunUntil(() => m_client.m_playerInfo.m_heart == 5, 10));
	}
}
