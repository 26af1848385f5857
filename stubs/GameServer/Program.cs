// Stand-in for the game's server: the entry that starts and stops the gateway, the game server and the text files.
using System;
using System.IO;
using System.Threading;

/// <summary>
/// Starts the three listeners on 127.0.0.1 (gateway 20000, game server 20002, text files over HTTP
/// on 82); the tests run it in their own process.
/// </summary>
public static class GameServerHost
{
	static Listener s_gateway, s_game;
	static readonly object s_lock = new object();

	// folder: where the text files are; null means the www folder beside the program.
	public static void Start(string folder = null)
	{
		lock (s_lock)
		{
			if (s_game != null) return;
			Tables.Build();
			Account.Clear();
			Http.Start(folder ?? Path.Combine(AppContext.BaseDirectory, "www"));
			s_gateway = new Listener(GameServer.GatewayPort, Gateway.Handlers());
			s_game = new Listener(GameServer.GamePort, GameServer.Handlers());
		}
	}

	public static void Stop()
	{
		lock (s_lock)
		{
			if (s_game == null) return;
			s_gateway.Stop();
			s_game.Stop();
			Http.Stop();
			s_gateway = s_game = null;
		}
	}

	// dotnet run --project stubs/GameServer [folder of the text files]
	static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : null);
		Console.WriteLine("Game server stand-in on " + GameServer.Host + ": gateway " + GameServer.GatewayPort + ", game " + GameServer.GamePort + ", text files http " + GameServer.HttpPort + ". Ctrl+C stops it.");
		ManualResetEvent quit = new ManualResetEvent(false);
		Console.CancelKeyPress += (sender, e) => { e.Cancel = true; quit.Set(); };
		quit.WaitOne();
		Stop();
	}
}
