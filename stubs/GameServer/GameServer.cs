// Stand-in for the game's server: the listeners, one connection's framing (the project's own packets and cipher) and dispatch.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using VallaDor;

// Marks a static method (Session, ReceivePacket) of GameServer as the handler of one game packet id.
[AttributeUsage(AttributeTargets.Method)]
public class HandlerAttribute : Attribute
{
	public readonly GameClientProtocol m_id;
	public HandlerAttribute(GameClientProtocol id) { m_id = id; }
}

/// <summary>
/// The game server's request handlers; each area adds its own file with [Handler] methods.
/// </summary>
public static partial class GameServer
{
	public const string Host = "127.0.0.1";
	public const int GatewayPort = 20000, GamePort = 20002, HttpPort = 82;

	static Dictionary<ushort, Action<Session, ReceivePacket>> s_handlers;

	internal static Dictionary<ushort, Action<Session, ReceivePacket>> Handlers()
	{
		if (s_handlers == null)
		{
			var table = new Dictionary<ushort, Action<Session, ReceivePacket>>();
			foreach (MethodInfo m in typeof(GameServer).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				HandlerAttribute h = m.GetCustomAttribute<HandlerAttribute>();
				if (h != null) table.Add((ushort)h.m_id, (Action<Session, ReceivePacket>)m.CreateDelegate(typeof(Action<Session, ReceivePacket>)));
			}
			s_handlers = table;
		}
		return s_handlers;
	}

	public static SendPacket Create(GameClientProtocol id)
	{
		SendPacket packet = SendPacket.Create();
		packet.SetID((ushort)id);
		return packet;
	}
}

/// <summary>
/// A TCP listener that hands each accepted socket to a new Session.
/// </summary>
class Listener
{
	readonly TcpListener m_listener;
	readonly Dictionary<ushort, Action<Session, ReceivePacket>> m_handlers;
	readonly List<Session> m_sessions = new List<Session>();
	readonly Thread m_thread;

	public Listener(int port, Dictionary<ushort, Action<Session, ReceivePacket>> handlers)
	{
		m_handlers = handlers;
		m_listener = new TcpListener(IPAddress.Parse(GameServer.Host), port);
		m_listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
		m_listener.Start();
		m_thread = new Thread(Accept) { IsBackground = true, Name = "listener " + port };
		m_thread.Start();
	}

	void Accept()
	{
		try
		{
			while (true)
			{
				Session session = new Session(m_listener.AcceptSocket(), m_handlers);
				lock (m_sessions) { m_sessions.RemoveAll(s => s.m_closed); m_sessions.Add(session); }
				session.Start();
			}
		}
		catch (Exception) { }	// stopped
	}

	public void Stop()
	{
		m_listener.Stop();
		m_thread.Join();
		lock (m_sessions) foreach (Session s in m_sessions) s.Close();
	}
}

/// <summary>
/// One client connection: frames what the client sends as NetClient does (u16 size in clear, then
/// the TEA-encrypted rest), answers Auth, and runs the handler of each game packet id.
/// </summary>
public class Session
{
	readonly Socket m_socket;
	readonly Dictionary<ushort, Action<Session, ReceivePacket>> m_handlers;
	public Account m_account;
	internal volatile bool m_closed;

	// Handlers of all connections run one at a time, so the accounts need no locks of their own.
	static readonly object s_dispatchLock = new object();

	internal Session(Socket socket, Dictionary<ushort, Action<Session, ReceivePacket>> handlers)
	{
		m_socket = socket;
		m_socket.NoDelay = true;
		m_handlers = handlers;
	}

	internal void Start()
	{
		new Thread(Receive) { IsBackground = true, Name = "session" }.Start();
	}

	void Receive()
	{
		byte[] buffer = new byte[NetClient.m_receiveBufferSize];
		int offset = 0;
		try
		{
			while (true)
			{
				int read = m_socket.Receive(buffer, offset, buffer.Length - offset, SocketFlags.None);
				if (read <= 0) break;
				offset += read;
				while (offset > sizeof(ushort))
				{
					ushort size = BitConverter.ToUInt16(buffer, 0);
					if (size == 0) throw new InvalidOperationException("packet size is 0");
					if (offset < size) break;
					ReceivePacket packet = ReceivePacket.Create();
					packet.Init();
					packet.SetBuffer(buffer, 0, size);
					packet.ReadHeaderWithDecrypt();
					Buffer.BlockCopy(buffer, size, buffer, 0, offset - size);
					offset -= size;
					lock (s_dispatchLock) Dispatch(packet);
					packet.Release();
				}
			}
		}
		catch (Exception e)
		{
			if (!m_closed && !(e is SocketException) && !(e is ObjectDisposedException)) Console.WriteLine("[server] connection dropped: " + e.Message);
		}
		Close();
	}

	void Dispatch(ReceivePacket packet)
	{
		ushort id = packet.GetID();
		Action<Session, ReceivePacket> handler;
		if (id == (ushort)SystemProtocol.Auth) OnAuth(packet);
		else if (m_handlers.TryGetValue(id, out handler)) handler(this, packet);
		else Console.WriteLine("[server] no handler for packet " + (GameClientProtocol)id);
	}

	// Auth: the client's version and ticks in; Success, its ticks echoed and the server's clock out.
	void OnAuth(ReceivePacket packet)
	{
		packet.ReadInt32();
		long clientTicks = packet.ReadInt64();
		SendPacket reply = SendPacket.Create();
		reply.SetID((ushort)SystemProtocol.Auth);
		reply.Write((byte)EngineErrorDefine.Success);
		reply.Write(clientTicks);
		reply.Write(Server.ServerData.GetTime());
		Send(reply);
	}

	/// <summary>
	/// Pads, checksums and encrypts the packet as the client's SendPacket does, sends it whole and
	/// returns it to the pool.
	/// </summary>
	public void Send(SendPacket packet)
	{
		try
		{
			packet.WriteHeaderWithEncrypt();
			int sent = 0;
			while (sent < packet.GetBufferSize())
				sent += m_socket.Send(packet.GetBuffer(), sent, packet.GetBufferSize() - sent, SocketFlags.None);
		}
		catch (Exception) { }
		packet.Release();
	}

	internal void Close()
	{
		if (m_closed) return;
		m_closed = true;
		try { m_socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
		m_socket.Close();
	}
}
