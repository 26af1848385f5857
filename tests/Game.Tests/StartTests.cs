extern alias GameServer;
using UnityEngine;
using Xunit;

[Collection("Server")]
public class StartTests
{
	public StartTests(ServerFixture server)
	{
		EngineHost.Reset();
		PlayerPrefs.SetString("ServerHost", "127.0.0.1");
	}

	// The start's run: splash, version check, guest login through the button, account load, Lobby.
	[Fact]
	public void StartReachesTheLobbyWithTheAccountLoaded()
	{
		GameStart.RegisterScenes();

		Assert.True(GameStart.Run(60));
		GameNetClient client = ApplicationManager.Instance.m_gameNetClient;
		Assert.Equal(GameNetClient.State.COMPLETE, client.m_state);
		Assert.Equal(GameServer::Account.Find(SystemInfo.deviceUniqueIdentifier).m_playerInfo.m_guid, client.m_playerInfo.m_guid);
	}
}
