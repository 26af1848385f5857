/*
 * Incoming packet that parses the bytes NetClient's receive loop hands over. Create takes an
 * instance from a shared pool and marks it pooled. SetBuffer copies one framed packet in, and
 * ReadHeaderWithDecrypt decrypts and checks it, then parses the 8-byte header and leaves the
 * reader at the body. The typed Read methods consume the body in order through a BinaryReader over
 * the stream, and Release returns the instance to the pool.
 */
using System;
using System.Text;
using System.IO;

namespace VallaDor
{
    public class ReceivePacket : Packet
    {
        private BinaryReader m_reader;
        /// <summary>
        /// Pool shared by all instances, built by the first Create call.
        /// </summary>
        public static MemoryPool<ReceivePacket> m_memoryPool;
        
		// Constructor
		public ReceivePacket()
		{
			m_reader = new BinaryReader(m_memoryStream);
		}
		
		public ReceivePacket(int size):base(size)
		{
            m_reader = new BinaryReader(m_memoryStream);
		}

        public static ReceivePacket Create()
        {
            if (m_memoryPool == null)
            {
                m_memoryPool = new MemoryPool<ReceivePacket>(512, 512, 660000);
            }

            ReceivePacket newInstance = m_memoryPool.Alloc();
            newInstance.m_allocFromPool = true;
            newInstance.Init();
            return newInstance;
        }

        /// <summary>
        /// The flag makes repeated Release calls harmless: only the first returns a pooled packet,
        /// and packets built with new are never pooled.
        /// </summary>
        public void Release()
        {
            if (m_allocFromPool == false) { return; }

            m_allocFromPool = false;
            m_memoryPool.Free(this);
        }

		public override void Dispose()
		{
			base.Dispose();
		}
		
		/// <summary>
		/// The old BinaryReader still points at the replaced stream, so a new one is built over the
		/// new stream.
		/// </summary>
		protected override bool Resize(int newSize)
		{
			if(base.Resize(newSize))
			{
                m_reader = new BinaryReader(m_memoryStream);
                return true;
			}

            return false;
		}

        /// <summary>
        /// Grows the stream when the packet exceeds its capacity, then writes at the current
        /// position, which Init in Create sets to 0. The size is read back from the first two
        /// bytes, and crypt defaults to true so ReadHeaderWithDecrypt will decrypt.
        /// </summary>
        public void SetBuffer(byte[] buffer, int offset, int count, bool crypt = true)
        {
            if (count > m_memoryStream.Capacity) Resize(count);

            m_crypt = crypt;

            m_memoryStream.Write(buffer, offset, count);
            m_size = BitConverter.ToUInt16(m_memoryStream.GetBuffer(), 0);
        }

        // read header
        public void ReadHeaderWithDecrypt()
        {
            if (m_crypt == true)
            {
                byte[] buffer = m_memoryStream.GetBuffer();

                // The two-byte size field stays in plain form and the rest is decrypted in whole
                // 8-byte blocks. For m_size 21 this gives 19, rounded up to 24, so 24 bytes from
                // offset 2 are decrypted and the checksum covers 26 bytes.
                int size = m_size - 2;

                if (size % 8 != 0) // 8(64비트)
                {
                    size = ((size / 8) + 1) * 8; // 8의배수로 올리자
                }
                size += 2; // 총 전체 데이터

                CryptTEA.DecryptSimple(buffer, 2, size - 2, m_cryptKey);


                // The XOR of every covered byte must come out 0, or InvalidPacketException is
                // thrown; clearing m_crypt afterwards stops a second call from decrypting again.
                int checkSum = 0;
                for (int i = 0; i < size; ++i)
                {
                    checkSum ^= (int)buffer[i];
                }

                if (checkSum != 0)
                {
                    throw new InvalidPacketException(this);
                }

                m_crypt = false;
            }

            ReadHeader();
        }
		// read header
		public void ReadHeader()
		{
            // Header layout is size (2 bytes), id (2), hash (4); the stream is left at 8, where
            // the body starts.
            long position = m_memoryStream.Position;

            m_memoryStream.Position = 0;
            m_size = m_reader.ReadUInt16();

            m_id = m_reader.ReadUInt16();

            m_hash = m_reader.ReadInt32();
            m_memoryStream.Position = 8;
		}

        public bool ReadBoolean() { return m_reader.ReadBoolean(); }
        public byte ReadByte() { return m_reader.ReadByte(); }
        public byte[] ReadBytes(int count) { return m_reader.ReadBytes(count); }
        public char ReadChar() { return m_reader.ReadChar(); }
        public char[] ReadChars(int count) { return m_reader.ReadChars(count); }
        public decimal ReadDecimal() { return m_reader.ReadDecimal(); }
        public double ReadDouble() { return m_reader.ReadDouble(); }
        public short ReadInt16() { return m_reader.ReadInt16(); }
        public int ReadInt32() { return m_reader.ReadInt32(); }
        public long ReadInt64() { return m_reader.ReadInt64(); }
        public sbyte ReadSByte() { return m_reader.ReadSByte(); }
        public float ReadFloat() { return m_reader.ReadSingle(); }

        public string ReadString()
		{
			// Strings are a ushort byte-length prefix followed by UTF-8 bytes; a zero length
			// returns an empty string without reading further.
			ushort length = m_reader.ReadUInt16();
			
			if (length == 0)
			{
				return string.Empty;
			}

            byte[] temp = m_reader.ReadBytes((int)length);
            return Encoding.UTF8.GetString(temp);
        }

        public ushort ReadUInt16() { return m_reader.ReadUInt16(); }
        public uint ReadUInt32() { return m_reader.ReadUInt32(); }
        public ulong ReadUInt64() { return m_reader.ReadUInt64(); }

        /// <summary>
        /// Reads 16 raw bytes, taken in the byte order of Guid's byte-array constructor.
        /// </summary>
        public Guid ReadGuid()
        {
            byte[] temp = new byte[16];
            m_reader.Read(temp, 0, 16);
            return new Guid(temp);
        }
        public DateTime ReadDateTime()
        {
            // The Int64 is taken as DateTime ticks.
            long longeTime = m_reader.ReadInt64();
            return new DateTime(longeTime);
        }

        /// <summary>
        /// Returns how many bytes were actually read, which can be fewer than count at the end of
        /// the data.
        /// </summary>
        public int Read(byte[] buffer, int index, int count) { return m_reader.Read(buffer, index, count); }
		
		public void Read(IPacketSerialize packetSerialized) { packetSerialized.ReadFromPacket(this); }

        public void Read(ref bool value){ value = m_reader.ReadBoolean(); }
        public void Read(ref byte value) { value = m_reader.ReadByte(); }
        public void Read(ref byte[] value, int count) { value = m_reader.ReadBytes(count); }
        public void Read(ref char value) { value = m_reader.ReadChar(); }
        public void Read(ref char[] value, int count) { value = m_reader.ReadChars(count); }
        public void Read(ref decimal value) { value = m_reader.ReadDecimal(); }
        public void Read(ref double value) { value = m_reader.ReadDouble(); }
        public void Read(ref short value) { value = m_reader.ReadInt16(); }
        public void Read(ref int value) { value = m_reader.ReadInt32(); }
        public void Read(ref long value) { value = m_reader.ReadInt64(); }
        public void Read(ref sbyte value) { value = m_reader.ReadSByte(); }
        public void Read(ref float value) { value = m_reader.ReadSingle(); }
        /// <summary>
        /// Same format as ReadString; a zero length gives an empty string because no bytes are
        /// decoded.
        /// </summary>
        public void Read(ref string value)
        {
            ushort length = m_reader.ReadUInt16();
            
            byte[] temp = m_reader.ReadBytes((int)length);
            value = Encoding.UTF8.GetString(temp);
        }
        public void Read(ref ushort value) { value = m_reader.ReadUInt16(); }
        public void Read(ref uint value) { value = m_reader.ReadUInt32(); }
        public void Read(ref ulong value) { value = m_reader.ReadUInt64(); }
	}
}
