/*
 * Builds an outgoing packet in the memory stream inherited from Packet, writing the payload after
 * an 8-byte header area that Init reserves. Typed Write overloads grow the buffer first through
 * ResizeIfNeed, which throws TooBigPacketException past 65536 bytes. Before sending, WriteHeader
 * or WriteHeaderWithEncrypt fills in size, id and hash at the front and sets the send length on
 * m_asyncEventArgs. Instances come from a shared MemoryPool via Create and go back through
 * Release.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

namespace VallaDor
{
	/// <summary>
	/// 发出去的封包
	/// </summary>
	public class SendPacket : Packet
	{
		// 用来写入的对象
		BinaryWriter m_writer;					
		// 写入时的缓存池
		static public MemoryPool<SendPacket> m_memoryPool;

		// 构造函数
		public SendPacket()
		{
			m_writer = new BinaryWriter(m_memoryStream);
			this.Init();
		}

		/// <summary>
		/// Builds the shared pool lazily on the first call; the pool is static, so every pooled
		/// packet shares it.
		/// </summary>
		static public SendPacket Create()
		{
			// 首先分配内存池对象
			if(m_memoryPool == null)
			{
				m_memoryPool = new MemoryPool<SendPacket>(64, m_defaultBufferSize, 600000);
			}

			SendPacket pPacket = m_memoryPool.Alloc();

			// 表示是从池子中分配的
			pPacket.m_allocFromPool = true;

			// 初始化
			pPacket.Init();

			return pPacket;
		}

		public void Release()
		{
			// Only pooled packets go back, and clearing the flag first makes a second Release a
			// no-op.
			if(m_allocFromPool == false)
				return;
			
			m_allocFromPool = false;
			m_memoryPool.Free(this);
		}

		public override  void Init()
		{
			lock(this)
			{
				m_hash = 0;
				// Skips the header area that WriteHeader and WriteHeaderWithEncrypt fill in later.
				m_memoryStream.Position = 8;
				m_crypt = false;
			}
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		public SendPacket Clone()
		{
			SendPacket target = Create();	// 克隆目标
			target.m_id = this.m_id;
			target.m_size = this.m_size;
			target.m_hash = this.m_hash;
			target.m_crypt = this.m_crypt;
			// Copies the source buffer from offset 0, header included, so the clone can be sent as
			// it is.
			target.m_memoryStream.Position = 0;
			target.Write(this.GetBuffer(), 0, this.GetBufferSize());
			return target;
		}

		override protected bool Resize(int newSize)
		{
			// When the base call reallocates, the old writer still points at the discarded stream.
			if(base.Resize(newSize))
			{
				// 重新申请了内存以后，需要重新初始化本类，主要是把BinaryWriter替换掉
				m_writer = new BinaryWriter(m_memoryStream);
				return true;
			}
			return false;
		}

		void ResizeIfNeed(int writeSize)
		{
			// 缓冲区足够大能容纳,直接返回
			if(m_memoryStream.Position + writeSize <= m_memoryStream.Capacity)
				return;

			// Example: capacity 256, position 250 and a 10-byte write give newSize 260; step
			// starts at 512, which is already enough, so the buffer grows to 512.
			int actualResizeSize = (int)m_memoryStream.Position + writeSize - m_memoryStream.Capacity;
			int newSize = actualResizeSize + m_memoryStream.Capacity;

			// 已经超过了最大上限，抛出异常
			if(newSize > 65536)
				throw new TooBigPacketException(this, newSize);

			// 计算缓冲器大小
			int step = m_memoryStream.Capacity * 2;
			while(step < newSize)
			{
				step *= 2;
				if(step > 65536)
				{
					step = 65536;
					break;
				}
			}
			// 调整缓冲器大小
			Resize(step);
		}

		public void WriteHeaderWithEncrypt()
		{
			lock(this)
			{
				// The m_crypt flag stops a second call from padding, hashing or encrypting again;
				// later calls only reset the send length.
				if(m_crypt == false)
				{
					byte[] buffer = this.GetBuffer();
					int bufferSize = this.GetBufferSize() - 2;		// 需要加密的数据量

					// 必须为8的倍数
					if(bufferSize % 8 != 0)
					{
						// Example: a buffer size of 21 leaves 19 bytes after the first two,
						// rounded up to 24, so 26 bytes in total are sized, hashed and sent.
						bufferSize = (bufferSize / 8 + 1) * 8;
					}

					bufferSize += 2;
					m_memoryStream.Position = 0;
					ResizeIfNeed(bufferSize);
					buffer = this.GetBuffer();
					m_size = (ushort )bufferSize;
					// The hash is zero while the header is written, so the XOR below covers a
					// header whose hash slot holds zero.
					m_hash = 0;

					m_memoryStream.Position = 0;
					m_writer.Write(m_size);
					m_writer.Write(m_id);
					m_writer.Write(m_hash);

					m_memoryStream.Position = this.m_size;
					for (int i = 0; i < bufferSize; ++i)
					{
						this.m_hash ^= buffer[i];
					}
					m_memoryStream.Position = 4;
					m_writer.Write(this.m_hash);

					m_memoryStream.Position = this.m_size;
					// Encrypts everything after the 2-byte size field in place, so the receiver
					// can read the length before decrypting.
					CryptTEA.EncryptSimple(buffer, 2, bufferSize - 2, m_cryptKey);
					m_crypt =true;
				}

				// 设置要发送的长度
				m_asyncEventArgs.SetBuffer(0, m_size);
			}
		}

		public void WriteHeader()
		{
			lock(this)
			{
				// The current position marks the end of the payload and becomes the packet size.
				long pos = m_memoryStream.Position;
				m_size = (ushort)pos;

				m_memoryStream.Position = 0;
				m_writer.Write(m_size);
				m_writer.Write(m_id);
				m_writer.Write(m_hash);

				// Restores the position so that writing can go on after the header is filled in.
				m_memoryStream.Position = pos;

				// 设置要发送的长度
				m_asyncEventArgs.SetBuffer(0, (int)pos);
			}
		}

		// 下面是写入操作重载
		public void Write(bool value)
		{
			ResizeIfNeed(sizeof(bool));
			m_writer.Write(value);
		}

		public void Write(byte value)
		{
			ResizeIfNeed(sizeof(byte));
			m_writer.Write(value);
		}

		public void Write(byte[] value)
		{
			ResizeIfNeed(value.Length);
			m_writer.Write(value);
		}

		public void Write(char value)
		{
			ResizeIfNeed(sizeof(char));
			m_writer.Write(value);
		}

		public void Write(char[] value)
		{
			ResizeIfNeed(value.Length);
			m_writer.Write(value);
		}

		public void Write(decimal value)
		{
			ResizeIfNeed(sizeof(decimal));
			m_writer.Write(value);
		}

		public void Write(double value)
		{
			ResizeIfNeed(sizeof(double));
			m_writer.Write(value);
		}

		public void Write(float value)
		{
			ResizeIfNeed(sizeof(float));
			m_writer.Write(value);
		}

		public void Write(int value)
		{
			ResizeIfNeed(sizeof(int));
			m_writer.Write(value);
		}

		public void Write(long value)
		{
			ResizeIfNeed(sizeof(long));
			m_writer.Write(value);
		}

		public void Write(sbyte value)
		{
			ResizeIfNeed(sizeof(sbyte));
			m_writer.Write(value);
		}

		public void Write(short value)
		{
			ResizeIfNeed(sizeof(short));
			m_writer.Write(value);
		}

		public void Write(string value)
		{
			if (value == null)
			{
				ResizeIfNeed(sizeof(ushort));
				m_writer.Write((UInt16)0);
				return;
			}
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(value);
			// The length prefix is the UTF-8 byte count, not the character count; null is written
			// like an empty string, with length zero.
			ushort actualLength = (ushort)bytes.Length;
			int totalNeed = sizeof(ushort) + bytes.Length;

			ResizeIfNeed(totalNeed );
			m_writer.Write(actualLength);
			m_writer.Write(bytes);
		}

		public void Write(uint value)
		{
			ResizeIfNeed(sizeof(uint));
			m_writer.Write(value);
		}

		public void Write(ulong value)
		{
			ResizeIfNeed(sizeof(ulong));
			m_writer.Write(value);
		}

		public void Write(ushort value)
		{
			ResizeIfNeed(sizeof(ushort));
			m_writer.Write(value);
		}

		public void Write(System.Guid value)
		{
			ResizeIfNeed(16);			// Guid固定为16字节
			byte[] buf = value.ToByteArray();
			m_writer.Write(buf, 0, 16);
		}


		public void Write(System.DateTime value)
		{
			ResizeIfNeed(sizeof(Int64));
			// Only Ticks is written, so the DateTimeKind of the value is not carried over.
			m_writer.Write(value.Ticks);
		}

		public void Write(byte[] buffer, int index, int count)
		{
			ResizeIfNeed(count);
			m_writer.Write(buffer, index, count);
		}

		public void Write(IPacketSerialize packetSerialized)
		{
			// Lets the object write its own fields through this packet's Write overloads.
			packetSerialized.WriteToPacket(this);
		}
	}
}
