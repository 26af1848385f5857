extern alias GameServer;
using System;
using System.IO;
using Xunit;

// Tests that use the stand-in server's fixed ports (20000, 20002, 82) belong to this collection.
[CollectionDefinition("Server", DisableParallelization = true)]
public class ServerCollection : ICollectionFixture<ServerFixture>
{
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
