using System;
using System.Buffers.Binary;

namespace VallaDor
{
	/// <summary>
	/// TEA (Tiny Encryption Algorithm), in place on each whole 8-byte block: two little-endian
	/// 32-bit words a block, a 128-bit key of four words, 32 rounds. A tail shorter than 8 bytes is
	/// left as it is; the callers always pass a multiple of 8.
	/// </summary>
	public static class CryptTEA
	{
		const uint m_delta = 0x9E3779B9;
		const int m_rounds = 32;

		public static void EncryptSimple(byte[] buffer, int offset, int length, uint[] key)
		{
			for (int i = offset; i + 8 <= offset + length; i += 8)
			{
				uint v0 = BinaryPrimitives.ReadUInt32LittleEndian(buffer.AsSpan(i));
				uint v1 = BinaryPrimitives.ReadUInt32LittleEndian(buffer.AsSpan(i + 4));
				uint sum = 0;
				for (int round = 0; round < m_rounds; ++round)
				{
					sum += m_delta;
					v0 += ((v1 << 4) + key[0]) ^ (v1 + sum) ^ ((v1 >> 5) + key[1]);
					v1 += ((v0 << 4) + key[2]) ^ (v0 + sum) ^ ((v0 >> 5) + key[3]);
				}
				BinaryPrimitives.WriteUInt32LittleEndian(buffer.AsSpan(i), v0);
				BinaryPrimitives.WriteUInt32LittleEndian(buffer.AsSpan(i + 4), v1);
			}
		}

		public static void DecryptSimple(byte[] buffer, int offset, int length, uint[] key)
		{
			for (int i = offset; i + 8 <= offset + length; i += 8)
			{
				uint v0 = BinaryPrimitives.ReadUInt32LittleEndian(buffer.AsSpan(i));
				uint v1 = BinaryPrimitives.ReadUInt32LittleEndian(buffer.AsSpan(i + 4));
				uint sum = unchecked(m_delta * (uint)m_rounds);
				for (int round = 0; round < m_rounds; ++round)
				{
					v1 -= ((v0 << 4) + key[2]) ^ (v0 + sum) ^ ((v0 >> 5) + key[3]);
					v0 -= ((v1 << 4) + key[0]) ^ (v1 + sum) ^ ((v1 >> 5) + key[1]);
					sum -= m_delta;
				}
				BinaryPrimitives.WriteUInt32LittleEndian(buffer.AsSpan(i), v0);
				BinaryPrimitives.WriteUInt32LittleEndian(buffer.AsSpan(i + 4), v1);
			}
		}
	}
}
