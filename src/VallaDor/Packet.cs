/*
 * Shared base for network packets: a MemoryStream holds the bytes, and a SocketAsyncEventArgs is
 * bound to that stream's internal array, so asynchronous socket operations use the same memory.
 * Subclasses fill the header properties for size, id, hash and the crypt flag. Init resets them
 * and rewinds the stream for reuse, GetBufferSize reports the stream position as the byte count,
 * and Resize swaps in a larger stream and rebinds the event args. Two exception types carry the
 * offending packet, and PacketMarshaling is an empty IPacketSerialize implementation.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace VallaDor
{
    public abstract class Packet : IDisposable
    {
        public const int m_defaultBufferSize = 1024;
        public ushort m_size{ get; protected set; }
        public ushort m_id { get; protected set; }
        public int m_hash { get; protected set; }
        public bool m_crypt { get; protected set; }

        protected MemoryStream m_memoryStream;
        public SocketAsyncEventArgs m_asyncEventArgs { get; protected set; }
        public EventHandler<SocketAsyncEventArgs> m_eventHandler;
        public bool m_allocFromPool;

        // Constructor
        public Packet()
        {
            m_memoryStream = new MemoryStream(m_defaultBufferSize);
            m_asyncEventArgs = new SocketAsyncEventArgs();
            m_asyncEventArgs.UserToken = this;
            // GetBuffer exposes the stream's whole internal array, so the event args cover the
            // full capacity, not only the bytes written.
            m_asyncEventArgs.SetBuffer(m_memoryStream.GetBuffer(), 0, m_defaultBufferSize);

            m_size = 0;
            m_id = 0;

            m_hash = 0;
            m_crypt = false;
        }

        public Packet(int size)
        {
            m_memoryStream = new MemoryStream(size);
            m_asyncEventArgs = new SocketAsyncEventArgs();
            m_asyncEventArgs.UserToken = this;
            m_asyncEventArgs.SetBuffer(m_memoryStream.GetBuffer(), 0, size);

            m_size = 0;
            m_id = 0;

            m_hash = 0;
            m_crypt = false;
        }

        /// <summary>
        /// Key shared by every packet for the TEA decryption in ReceivePacket.
        /// </summary>
        public static uint[] m_cryptKey = { 0x00000000, 0x00000000, 0x00000000, 0x00000000 };


		public virtual void Init() {
            // Locks on the packet itself, the same lock GetBufferSize takes, so a reset and a size
            // read never interleave.
            lock(this)
            {
                m_size = 0;
                m_id = 0;

                m_hash = 0;
                m_crypt = false;
                m_memoryStream.Position = 0;
            }
        }
        public virtual void Dispose() {
            m_asyncEventArgs.Dispose();
            m_memoryStream.Dispose();
        }
		
		/// <summary>
		/// Returns false with no change when newSize already fits; otherwise it copies the written
		/// content and keeps the position, so writing continues where it stopped.
		/// </summary>
		protected virtual bool Resize(int newSize)
		{
			if(newSize <= m_memoryStream.Capacity)	return false;
            MemoryStream newStream = new MemoryStream(newSize);
			m_memoryStream.WriteTo(newStream);
			newStream.Position = m_memoryStream.Position;
			
			m_memoryStream = newStream;
            m_asyncEventArgs.SetBuffer(m_memoryStream.GetBuffer(), 0, newSize);
            return true;
		}

        private bool IsValidHeader()
        {
            // A header counts as usable only if its size is nonzero and no larger than the buffer
            // can hold.
            if (m_size == 0 || m_size > m_memoryStream.Capacity)
            {
                return false;
            }
            return true;
        }
		
		public void SetID(ushort id) { m_id = id; }
		
        public ushort GetID() { return m_id; }

        public byte[] GetBuffer() { return m_memoryStream.GetBuffer(); }
        public int GetBufferSize() { lock (this) { return (int)m_memoryStream.Position; } }

        /// <summary>
        /// Detaches the previous handler first, so at most one handler is attached to Completed.
        /// </summary>
        public void SetEventHandler(EventHandler<SocketAsyncEventArgs> eventHandler)
        {
            if(m_eventHandler != null)
                m_asyncEventArgs.Completed -= m_eventHandler;

            m_eventHandler = eventHandler;
            m_asyncEventArgs.Completed += m_eventHandler;
        }
    }

    public class PacketBufferOverflowException : System.Exception
    {
        public Packet m_packet;

        public PacketBufferOverflowException(Packet p_packet)
        {
            m_packet = p_packet;
        }
    }

    public class TooBigPacketException : System.Exception
    {
        public Packet m_packet;
        public int m_size;

        public TooBigPacketException(Packet p_packet, int size)
        {
            m_packet = p_packet;
            m_size = size;
        }
    }

	internal class PacketMarshaling<Type, BaseType>: IPacketSerialize
	{
		public PacketMarshaling() {
		}
		
		public void WriteToPacket(SendPacket packet) {}
		public void ReadFromPacket(ReceivePacket packet) {}
	}
}
