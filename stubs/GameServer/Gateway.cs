// Stand-in for the game's server: the gateway, which tells the client where the game server is.
using System;
using System.Collections.Generic;
using VallaDor;

static class Gateway
{
	// The gateway has one request, id 1 ("recommend server"), and answers on the same id.
	public static Dictionary<ushort, Action<Session, ReceivePacket>> Handlers()
	{
		return new Dictionary<ushort, Action<Session, ReceivePacket>> { { 1, OnRecommendServer } };
	}

	// In: i32 (always 1). Out: bool ok, i32 current count, str ip, i32 port.
	static void OnRecommendServer(Session session, ReceivePacket packet)
	{
		packet.ReadInt32();
		SendPacket reply = SendPacket.Create();
		reply.SetID(1);
		reply.Write(true);
		reply.Write(Account.Count);
		reply.Write(GameServer.Host);
		reply.Write(GameServer.GamePort);
		session.Send(reply);
	}
}
