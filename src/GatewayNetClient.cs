/*
 * Asks a gateway server which game server to use, hands the answer to the game client, then
 * disconnects. Connect resolves the host and opens the socket. OnActivate sends request packet 1,
 * and OnRecommendServer handles the reply with the same id. m_state records progress: WAIT, then
 * CONNECTING, then GETINFO, and finally COMPLETE or ERROR.
 */
using System;
using System.Net;
using EveCommon;
using VallaDor;
using Server;
using UnityEngine;

public class GatewayNetClient : NetClient
{
	public GatewayNetClient()
	{
		this.m_state = GatewayNetClient.State.WAIT;
		// The same packet id 1 is used for the outgoing request and for this reply handler.
		this.RegisterPacketProcessFunction(1, new NetClient.ProcessPacketFunction(this.OnRecommendServer));
	}

	public GatewayNetClient.State m_state { get; protected set; }

	public void Connect()
	{
		this.m_state = GatewayNetClient.State.CONNECTING;
		try
		{
			// The host comes from the "ServerHost" PlayerPrefs key, with a fallback address, and
			// only the first resolved address is used; if resolution or the connect throws, the
			// catch shows a popup and leaves m_state at CONNECTING.
			IPHostEntry hostByName = Dns.GetHostByName(PlayerPrefs.GetString("ServerHost", "203.0.113.10"));
			this.Connect(new IPEndPoint(hostByName.AddressList[0], 20000));
		}
		catch (Exception)
		{
			global::PopupDialogManager.Instance.Add(string.Empty);
		}
	}

	public override void OnActivate()
	{
		Debug.Log("OnActivate");
		this.RequestRecommendServer();
	}

	public override void OnDeactivate()
	{
		Debug.Log("OnDeactivate");
		// A deactivation that happens while still CONNECTING means the request was never sent, so
		// it counts as an error.
		if (this.m_state == GatewayNetClient.State.CONNECTING)
		{
			this.m_state = GatewayNetClient.State.ERROR;
		}
		else
		{
			this.m_state = GatewayNetClient.State.WAIT;
		}
	}

	public void RequestRecommendServer()
	{
		this.m_state = GatewayNetClient.State.GETINFO;
		SendPacket sendPacket = SendPacket.Create();
		sendPacket.SetID(1);
		sendPacket.Write(1);
		this.Send(sendPacket);
	}

	public void OnRecommendServer(ReceivePacket receivePacket)
	{
		// The reply is a success bool and, only on success, an int that is read and discarded, a
		// string IP and an int port.
		bool flag = receivePacket.ReadBoolean();
		this.isRecommendSucceed = flag;
		Debug.Log("isRecommendSucceed : " + this.isRecommendSucceed);
		if (flag)
		{
			int currentcount = receivePacket.ReadInt32();
			string ip = receivePacket.ReadString();
			int port = receivePacket.ReadInt32();
			// When either of the game client's two platform flags is set, its stored endpoint is
			// used instead of the received address.
			if (ApplicationManager.Instance.m_gameNetClient.m_isIOSReview || ApplicationManager.Instance.m_gameNetClient.m_isAndroidReview)
			{
				ApplicationManager.Instance.m_gameNetClient.SetServerIP(ApplicationManager.Instance.m_gameNetClient.m_iosReviewIPEndPoint);
			}
			else
			{
				ApplicationManager.Instance.m_gameNetClient.SetServerIP(new IPEndPoint(IPAddress.Parse(ip), port));
			}
			this.m_state = GatewayNetClient.State.COMPLETE;
		}
		else
		{
			this.m_state = GatewayNetClient.State.ERROR;
		}
		// The connection is dropped whether the reply succeeded or not.
		this.Disconnect();
	}

	public override void OnUpdate()
	{
	}

	private bool isRecommendSucceed;

	public enum State
	{
		ERROR = -1,
		WAIT,
		CONNECTING,
		GETINFO,
		COMPLETE
	}
}
