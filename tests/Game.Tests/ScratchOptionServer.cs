extern alias GameServer;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Server")]
public class ScratchOptionServer
{
	public ScratchOptionServer(ServerFixture server) { EngineHost.Reset(); PlayerPrefs.SetString("ServerHost", "127.0.0.1"); }

	[Fact]
	public void LinkAndReward()
	{
		EngineHost.RegisterScene(1, "Login", () =>
		{
			var panel = new GameObject("LogInPanel").AddComponent<LogInPanel>();
			panel.m_agreement = new GameObject("Agreement");
			panel.m_logInButton = new GameObject("LogInButton");
			panel.m_guestLogInButton = new GameObject("GuestLogInButton");
			panel.m_messageLabel = new GameObject("Message").AddComponent<UILabel>();
			panel.m_clientVersion = "1.0.0";
			panel.m_connectServer = LogInPanel.ConnectServer.TEST;
		});
		Application.LoadLevel(1);
		GameNetClient client = ApplicationManager.Instance.m_gameNetClient;
		client.ConnectAll();
		Assert.True(EngineHost.RunUntil(() => client.m_state == GameNetClient.State.COMPLETE, 20));
		var account = GameServer::Account.Find(SystemInfo.deviceUniqueIdentifier);
		client.RequestLoginInGame("weibo42", "Name", 1, "m", 0, "", "http://pic");
		Assert.True(EngineHost.RunUntil(() => PopupDialogManager.Instance.m_modalDialogs.Any(d => d.m_info == "Weibo로그인 성공"), 5));
		Assert.Same(account, GameServer::Account.Find("weibo42"));
		long coin = account.m_playerInfo.m_coin;
		var present = new Server.PresentInfo(); present.SetCoin(7);
		client.RequestEventReward(1, present);
		Assert.True(EngineHost.RunUntil(() => PopupDialogManager.Instance.m_modalDialogs.Any(d => d.m_type == ModalDialogInfo.ModalDialogType.PRESENT), 5));
		Assert.Equal(coin + 7, account.m_playerInfo.m_coin);
		GameServer::Account.Login("other", "x");
		client.RequestLoginInGame("other", "Name", 1, "m", 0, "", "http://pic");
		Assert.True(EngineHost.RunUntil(() => PopupDialogManager.Instance.m_modalDialogs.Any(d => d.m_info == "등록된 계정이므로 다시 로그인합니다."), 5));
	}
}
