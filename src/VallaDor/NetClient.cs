/*
 * Keeps one TCP connection to a server and turns its byte stream into queued ReceivePacket objects
 * that the owner dispatches on its own thread. Connect or ConnectNoThread opens the socket, and
 * Activate then starts the asynchronous receive loop and sends the auth request. ReceiveCallback
 * runs on socket threads, framing packets by their two-byte size prefix and appending them to
 * m_receivePacketList under a lock. Update, called repeatedly by the owner, applies pending
 * activation changes, hands each packet to its registered handler or OnAuth, then calls OnUpdate.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;

namespace VallaDor
{
	/// <summary>
	/// NetSession
	/// </summary>
	public abstract class NetClient : IDisposable
	{
        /// <summary>
        /// Receive buffer size of 81920 bytes, also used for the socket's send and receive buffers;
        /// any packet's ushort size prefix (at most 65535) fits in it.
        /// </summary>
        public const int m_receiveBufferSize = 1024 * 80;

        protected Socket m_socket;
        private byte[] m_receiveBuffer;
        /// <summary>
        /// Number of unframed bytes held at the start of m_receiveBuffer; the next BeginReceive
        /// appends after them, and framing shifts leftovers back to index 0.
        /// </summary>
        private int m_receiveBufferOffset;

        private bool m_active;
        /// <summary>
        /// Activate and Deactivate write m_nextActive and m_changedActive under the list lock from
        /// any thread, and Update copies m_nextActive into m_active, so m_active changes only
        /// inside Update.
        /// </summary>
        private bool m_nextActive;
        private bool m_changedActive;

		/// <summary>
		/// Packets framed by ReceiveCallback that are waiting for Update; the list object is also
		/// the lock for the activation flags.
		/// </summary>
		private LinkedList<ReceivePacket> m_receivePacketList;
		
		public delegate void ProcessPacketFunction(ReceivePacket receivePacket);
        private Thread m_connectThread;
        private IPEndPoint m_serverIP;
        private Dictionary<ushort, ProcessPacketFunction> m_packetProcessFunctionMap;

        private AutoResetEvent m_connectEvent = new AutoResetEvent(false);
        private volatile bool m_auth;

		/// <summary>
		/// Offset that GetTime adds to local time, set in OnAuth from the server's clock and half
		/// the measured round trip.
		/// </summary>
		protected TimeSpan m_differTime = TimeSpan.Zero;
        /// <summary>
        /// Milliseconds ConnectThread waits for BeginConnect before treating the attempt as timed
        /// out.
        /// </summary>
        private int m_connectTimeOut = 10000;

        public NetClient()
        {
            m_receiveBuffer = new byte[m_receiveBufferSize];
			m_packetProcessFunctionMap = new Dictionary<ushort, ProcessPacketFunction>();

			m_receivePacketList = new LinkedList<ReceivePacket>();
            m_active = false;
            m_auth = false;
            m_nextActive = false;
            m_changedActive = false;
		}

		/// <summary>
		/// Blocks until any connect thread ends, then drops the queue and buffer; Deactivate copes
		/// with the null queue this leaves.
		/// </summary>
		public virtual void Dispose()
		{
			Disconnect();

			if (m_socket != null)
			{
				m_socket.Close();
			}
			
			if (m_connectThread != null)
			{
				m_connectThread.Join();
			}

			m_receivePacketList.Clear();
			m_receivePacketList = null;
			m_receiveBuffer = null;
			m_serverIP = null;
		}

        public abstract void OnUpdate();
        public abstract void OnActivate();
        public abstract void OnDeactivate();
        
		public void Connect(IPEndPoint ipEndPoint)
		{
			// The early return keeps a live connection from being replaced; a client that isn't
			// active gets a fresh socket and a reset receive offset.
			if (IsActive() == true) { return; }

            // init
            m_auth = false;
            m_receiveBufferOffset = 0;

			m_serverIP = ipEndPoint;
			m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			m_socket.NoDelay = true;
			// Linger enabled with a zero timeout makes Close drop the connection at once instead
			// of waiting to flush unsent data.
			m_socket.LingerState = new LingerOption(true, 0);
			m_socket.SendBufferSize = m_receiveBufferSize;
			m_socket.ReceiveBufferSize = m_receiveBufferSize;

			// A blocking Send fails after 5000 ms; the receive side is asynchronous and has no
			// timeout here.
			m_socket.SendTimeout = 5000;

			// The connect runs on its own thread, so Connect returns before the outcome is known;
			// success shows up later through IsActive and OnActivate.
			m_connectThread = new Thread(this.ConnectThread);
			m_connectThread.Start();
		}

        /// <summary>
        /// Same socket setup as Connect, but Socket.Connect blocks the calling thread without
        /// m_connectTimeOut; any failure goes through Deactivate.
        /// </summary>
        public void ConnectNoThread(IPEndPoint ipEndPoint)
        {
            if (IsActive() == true) { return; }

            // init
            m_auth = false;
            m_receiveBufferOffset = 0;

            m_serverIP = ipEndPoint;
            m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            m_socket.NoDelay = true;
            m_socket.LingerState = new LingerOption(true, 0);
            m_socket.SendBufferSize = m_receiveBufferSize;
            m_socket.ReceiveBufferSize = m_receiveBufferSize;

            try
            {
                m_socket.Connect(m_serverIP);
                Activate();
            }
            catch (Exception)
            {
                Deactivate();
            }
        }

		/// <summary>
		/// Does nothing unless IsActive, and swallows shutdown errors so Deactivate can call it on
		/// an already broken socket.
		/// </summary>
		public void Disconnect()
		{
			if (IsActive() == false) { return; }

			try
			{
				m_socket.Shutdown(SocketShutdown.Both);
				m_socket.Disconnect(true);
			}
			catch (Exception)
			{
			}
		}
		
		private void ConnectThread()
        {
            // connect를 사용하면 유니캐스트 주소가 anycast로 인식되어 waitTimeout 되는 문제가
            // 있어 기존 방식에서 변경. 모바일 버전에 connect를 사용해서 문제 없어도 SocketException이 발생.
            IAsyncResult asyncResult = null;
            try
            {
                asyncResult = m_socket.BeginConnect(m_serverIP, null, null);
                // WaitOne bounds the attempt by m_connectTimeOut; on timeout the thrown
                // SocketException lands in the catch like any other connect failure.
                bool success = asyncResult.AsyncWaitHandle.WaitOne(m_connectTimeOut, false);
                if (success == true)
                {
                    m_socket.EndConnect(asyncResult);
                    Activate();
                }
                else
                {
                    throw new SocketException((int)SocketError.TimedOut);
                }
            }
            catch (Exception)
            {
                Deactivate();
            }
        }
		
        /// <summary>
        /// Encrypts the header in place, then loops because Socket.Send may accept fewer bytes than
        /// asked: a 300-byte packet sent as 200 then 100 resumes at offset 200. Returns false on a
        /// missing or unconnected socket, a socket error or an exception, without deactivating.
        /// </summary>
        public bool Send(SendPacket packet)
        {
            if (m_socket == null) { return false; }
            if (m_socket.Connected == false) { return false; }

            try
            {
                packet.WriteHeaderWithEncrypt();

                int sendSize = 0;
                SocketError err;

                do
                {
                    sendSize += m_socket.Send(packet.GetBuffer(), sendSize, packet.GetBufferSize() - sendSize, SocketFlags.None, out err);
                    if (err != SocketError.Success) { return false; }
                } while (sendSize < packet.GetBufferSize());

            }
            catch
            {
                return false;
            }

            return true;
        }
		
		/// <summary>
		/// Active only when a socket exists, reports itself connected, and Update has applied an
		/// activation.
		/// </summary>
		public bool IsActive()
		{
			if (m_socket == null) { return false; }
			if (m_socket.Connected == false) { return false; }

			return m_active;
		}

		/// <summary>
		/// Server-adjusted clock: local time plus the offset measured by OnAuth, or plain local
		/// time before any auth reply.
		/// </summary>
		public DateTime GetTime()
		{
			return DateTime.Now + m_differTime;
		}

		/// <summary>
		/// Polls every 100 ms instead of joining, and returns at once if no connect thread was ever
		/// started.
		/// </summary>
		public void WaitForTerminateConnectThread()
		{
			if (m_connectThread == null) { return; }

			while (m_connectThread.IsAlive == true)
			{
				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// Dictionary.Add throws on a duplicate id, so each id has one handler; ids of 60000 and
		/// above never reach this map.
		/// </summary>
		protected void RegisterPacketProcessFunction(ushort id, ProcessPacketFunction function) { m_packetProcessFunctionMap.Add(id, function); }

        /// <summary>
        /// Activation is applied before the queue is drained and deactivation after it, so packets
        /// queued before a disconnect are still dispatched before OnDeactivate. The lock is held
        /// while handlers run, which stalls ReceiveCallback's enqueue until they return.
        /// </summary>
        public void Update()
        {
            lock (m_receivePacketList)
            {
                if (m_changedActive == true && m_nextActive == true)
                {
                    m_active = m_nextActive;
                }

                while (m_receivePacketList.Count > 0)
                {
                    ReceivePacket packet = m_receivePacketList.First.Value;

                    try
                    {
                        // 패킷 처리
                        ProcessPacket(packet);
                    }
                    finally
                    {
                        // The packet is removed and released even if its handler throws; the
                        // exception then leaves Update with later packets still queued,
                        // m_changedActive unchanged and OnUpdate skipped.
                        m_receivePacketList.RemoveFirst();
                        packet.Release();
                    }
                }

                if (m_changedActive == true && m_nextActive == false)
                {
                    m_active = m_nextActive;
                    OnDeactivate();
                }

                m_changedActive = false;
            }

            OnUpdate();
        }
		
		/// <summary>
		/// Hook run after each registered handler, never for system ids.
		/// </summary>
		public virtual void PostProcessReceivePacket(ushort id)
		{
		}

        /// <summary>
        /// Ids from 60000 up are system messages, and only Auth is acted on; other system ids are
        /// dropped. A lower id needs a registered handler, or the ArgumentException propagates out
        /// of Update.
        /// </summary>
        private void ProcessPacket(ReceivePacket receivePacket)
        {
			if (receivePacket.GetID() >= 60000)
			{
				SystemProtocol systemProtocol = (SystemProtocol)receivePacket.GetID();

				if (systemProtocol == SystemProtocol.Auth) { OnAuth(receivePacket); }
			}
			else
			{
				ProcessPacketFunction function = null;

				if (m_packetProcessFunctionMap.TryGetValue(receivePacket.GetID(), out function) == true)
				{
					function(receivePacket);

					PostProcessReceivePacket(receivePacket.GetID());
				}
				else
				{
					throw new System.ArgumentException("unregistered packet function from id.");
				}
			}
		}

        /// <summary>
        /// A partial send counts as failure: its ArgumentException lands in the general catch as
        /// error -1. The packet is released only after a full send, any error deactivates the
        /// connection, and OnSendError runs in every case, with Success when nothing failed.
        /// </summary>
        public void SendCallback(IAsyncResult asyncResult)
        {
            SocketError error = SocketError.Success;
            SendPacket sendPacket = null;

            try
            {
                sendPacket = (SendPacket)asyncResult.AsyncState;

                int sendSize = m_socket.EndSend(asyncResult, out error);

                if (sendSize < sendPacket.GetBufferSize())
                {
                    throw new System.ArgumentException("fail to send packet all size.");
                }

                sendPacket.Release();
            }
            catch (SocketException e)
            {
                error = e.SocketErrorCode;
            }
            catch
            {
                error = (SocketError)(-1);
            }

            // disconnect
            if (error != SocketError.Success)
            {
                Deactivate();
            }

            OnSendError(error, sendPacket);
        }
        public virtual void OnSendError(SocketError error, SendPacket sendPacket){}

        /// <summary>
        /// Runs on a socket thread. Zero bytes means the peer closed; that case and any exception,
        /// a zero size prefix included, deactivate without starting another receive.
        /// </summary>
        public void ReceiveCallback(IAsyncResult asyncResult)
        {
            int receiveSize = 0;
            
            try
            {
                receiveSize = m_socket.EndReceive(asyncResult);

                if (receiveSize > 0)
                {
                    m_receiveBufferOffset += receiveSize;

                    // Framing starts only once more than two bytes are buffered.
                    if (m_receiveBufferOffset > sizeof(ushort))
                    {
                        // Every complete packet in the buffer is framed before the next receive
                        // is started.
                        while (true)
                        {
                            // The prefix counts the whole packet, itself included. With offset 150
                            // and prefix 100, bytes 0–99 become a packet, the 50 leftover bytes
                            // move to index 0 and the loop reads the next prefix; if that says
                            // 120, it breaks and waits for more.
                            ushort packetSize = BitConverter.ToUInt16(m_receiveBuffer, 0);
                            if (packetSize == 0) throw new System.ArgumentException("packet size is 0");

                            if (m_receiveBufferOffset < packetSize)
                            {
                                break;
                            }

                            //// receive packet
                            ReceivePacket receivePacket = ReceivePacket.Create();
                            receivePacket.Init();
                            // SetBuffer copies the bytes into the packet's own stream, so shifting
                            // m_receiveBuffer afterwards leaves this packet intact.
                            receivePacket.SetBuffer(m_receiveBuffer, 0, packetSize);
                            receivePacket.ReadHeaderWithDecrypt();

                            // remaining receive buffer shift.
                            if (m_receiveBufferOffset - packetSize > 0)
                            {
                                Buffer.BlockCopy(m_receiveBuffer, packetSize, m_receiveBuffer, 0, m_receiveBufferOffset - packetSize);
                            }

                            lock (m_receivePacketList)
                            {
                                m_receivePacketList.AddLast(receivePacket);
                            }

                            m_receiveBufferOffset -= packetSize;
                            if (m_receiveBufferOffset < sizeof(ushort))
                            {
                                break;
                            }
                        }
                    }

                    // next receive
                    m_socket.BeginReceive(m_receiveBuffer, m_receiveBufferOffset, m_receiveBufferSize - m_receiveBufferOffset, SocketFlags.None, new AsyncCallback(ReceiveCallback), this);
                }
                else
                {
                    Deactivate();
                }
            }
            catch
            {
                Deactivate();
            }
        }

        /// <summary>
        /// Called on the connecting thread after a successful connect; the first receive starts at
        /// the current offset, which Connect reset to 0.
        /// </summary>
        public void Activate()
        {
            // first recieve start
            if (m_socket.Connected == true)
            {
                m_socket.BeginReceive(m_receiveBuffer, m_receiveBufferOffset, m_receiveBufferSize - m_receiveBufferOffset, SocketFlags.None, new AsyncCallback(ReceiveCallback), this);
            }

            lock (m_receivePacketList)
            {
                // 이 시점에서 Update()에서 m_receivePacketList를 읽고 있으면 처리할 데이터가 없어 또 비동기 호출을 하게 되므로
                // 이 변수를 m_active에 적용하지 않고 비활성 변수 값을 넣어 기존 연결이 끊어지지 않도록 함.
                m_nextActive = true;
                m_changedActive = true;
            }

            // send auth
            SendAuth();
        }

        public void Deactivate()
        {
            Disconnect();
            LinkedList<ReceivePacket> receivePacketList = m_receivePacketList;
            if (receivePacketList == null) { return; }
            lock (receivePacketList)
            {
                // 비활성 처리는 update에서. 주석 참조
                m_nextActive = false;
                m_changedActive = true;
            }
        }

        // auth
        private void SendAuth()
        {
            SendPacket packet = SendPacket.Create();
            // Auth is in the system id range; the server echoes the tick value written next for
            // the latency estimate in OnAuth.
            packet.SetID((ushort)SystemProtocol.Auth);
            packet.Write(102);    // 클라이언트 버전.
            packet.Write(System.DateTime.Now.Ticks);

            // OnActivate runs only later, when the server answers this request with Success in
            // OnAuth.
            Send(packet);
        }

        /// <summary>
        /// The reply is a result byte, then on Success the echoed send ticks and the server time.
        /// If the request went out at tick T and the reply is handled at T+200 ms, the one-way
        /// delay is 100 ms, so m_differTime is serverTime+100 ms minus local now. Any other result
        /// leaves the offset unchanged and OnActivate uncalled.
        /// </summary>
        private void OnAuth(ReceivePacket receivePacket)
        {
            EngineErrorDefine result = (EngineErrorDefine)receivePacket.ReadByte();
            switch(result)
            {
                case EngineErrorDefine.Success:
                    long sendTime = receivePacket.ReadInt64();
                    DateTime serverTime = receivePacket.ReadDateTime();
				    TimeSpan delayTime = new TimeSpan((DateTime.Now.Ticks - sendTime)/2);

                    m_differTime = (serverTime + delayTime) - DateTime.Now;
                    OnActivate();
                    break;
            }
        }
	}
}
