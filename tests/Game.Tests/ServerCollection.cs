extern alias GameServer;
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Tests that use the stand-in server's fixed ports (20000, 20002, 82) belong to this collection.
[CollectionDefinition("Server", DisableParallelization = true)]
public class ServerCollection : ICollectionFixture<ServerFixture>
{
	// Logs in as the Login scene's panel does (GameNetClient.ConnectAll), as a signed-in player (a
	// new one unless an id is given) whose account the server holds as `setup` leaves it, and runs
	// until the login has gone on to the Lobby or stopped at a dialog, with requests open.
	public static GameServer::Account Login(Action<GameServer::Account> setup = null, string id = null)
	{
		id = id ?? Guid.NewGuid().ToString("N");
		GameServer::Account account = GameServer::Account.Login(id, string.Empty);
		if (setup != null) setup(account);
		WeiboManager.Instance.isHaveWeiboUserData = true;
		WeiboManager.Instance.m_id = id;
		GameObject panel = new GameObject("LogInPanel");
		panel.SetActive(false);
		panel.AddComponent<LogInPanel>();
		GameNetClient client = ApplicationManager.Instance.m_gameNetClient;
		client.ConnectAll();
		FieldInfo connecting = typeof(GameNetClient).GetField("m_isTryAsyncConnect", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.True(EngineHost.RunUntil(() => (Application.loadedLevelName == "Lobby" || PopupDialogManager.Instance.m_modalDialogs.Count > 0) && !(bool)connecting.GetValue(client), 20));
		return account;
	}
}

/// <summary>
/// Runs the game server stand-in in the test process once for the collection, serving the text
/// files from a copy of its www folder that a test may change (and puts back).
/// </summary>
public class ServerFixture : IDisposable
{
	public readonly string m_folder = Path.Combine(Path.GetTempPath(), "game-server-www-" + Guid.NewGuid().ToString("N"));

	public ServerFixture()
	{
		Directory.CreateDirectory(m_folder);
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "www")))
			File.Copy(file, Path.Combine(m_folder, Path.GetFileName(file)));
		GameServer::GameServerHost.Start(m_folder);
	}

	public void Dispose()
	{
		GameServer::GameServerHost.Stop();
		Directory.Delete(m_folder, true);
	}
}
