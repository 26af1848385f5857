/*
 * Runs the Login scene against the shared ServerFixture's server, stepping the engine with
 * EngineHost.RunUntil until a condition holds or its limit passes. A guest login must match the
 * server's account for this device, and maintenance.txt in the server folder decides whether login
 * reaches the agreement or stops at the notice.
 */
extern alias GameServer;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Server")]
public class LoginTests
{
	readonly ServerFixture m_server;

	public LoginTests(ServerFixture server)
	{
		m_server = server;
		EngineHost.Reset();
		PlayerPrefs.SetString("ServerHost", "127.0.0.1");
	}

	// The Login scene as the start registers it: the panel and the objects its fields name.
	static void LoadLoginScene()
	{
		GameStart.RegisterScenes();
		Application.LoadLevel(1);
	}

	[Fact]
	public void GuestLoginLoadsTheAccountTheServerSent()
	{
		LoadLoginScene();
		GameNetClient client = ApplicationManager.Instance.m_gameNetClient;
		client.ConnectAll();

		Assert.True(EngineHost.RunUntil(() => client.m_state == GameNetClient.State.COMPLETE, 20));
		var account = GameServer::Account.Find(SystemInfo.deviceUniqueIdentifier);
		Assert.Equal(account.m_playerInfo.m_guid, client.m_playerInfo.m_guid);
		Assert.Equal(account.m_playerInfo.m_coin, client.m_playerInfo.m_coin);
		Assert.Equal(account.m_playerInfo.m_heart, client.m_playerInfo.m_heart);
		Assert.Equal(account.m_characters.m_characterList.Where(c => c.Value.m_activate).Select(c => c.Key), client.m_characters.m_characterList.Where(c => c.Value.m_activate).Select(c => c.Key));
		Assert.Equal(13, client.m_characters.m_characterList.Count);
		Assert.Equal(account.m_pets.m_petList.Keys, client.m_pets.m_petList.Keys);
	}

	[Fact]
	public void MaintenanceZeroGoesOnToTheAgreement()
	{
		LoadLoginScene();

		Assert.True(EngineHost.RunUntil(() => PlayerPrefs.GetInt("IS_AGREEMENT") == 1, 10));
	}

	[Fact]
	public void MaintenanceOneStopsAtTheNotice()
	{
		string maintenance = Path.Combine(m_server.m_folder, "maintenance.txt");
		File.WriteAllText(maintenance, "1");
		try
		{
			LoadLoginScene();
			string notice = File.ReadAllText(Path.Combine(m_server.m_folder, "maintenance_notice.txt"));

			Assert.True(EngineHost.RunUntil(() => PopupDialogManager.Instance.m_modalDialogs.Any(d => d.m_info == notice), 10));
			// Waits a further 0.5 with a condition that never holds, giving a late step time to
			// set IS_AGREEMENT before the check below.
			EngineHost.RunUntil(() => false, 0.5);
			Assert.Equal(0, PlayerPrefs.GetInt("IS_AGREEMENT"));
		}
		finally
		{
			// Put back to 0 even on failure, since the server folder is shared with the other
			// tests.
			File.WriteAllText(maintenance, "0");
		}
	}
}
