/*
 * A jagged table of remaining counts, indexed by platform and then by type. SetCashRemain grows
 * the table on demand, and any missing entry reads as 0. It is serialized as the row count, then
 * each row's length and its values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VallaDor;

namespace Server
{
	public class UserCashRemain : IPacketSerialize
	{
		public UserCashRemain()
		{
		}

		public void Init()
		{
			this.m_cashRemain.Clear();
		}

		public int GetCashRemain(int cashPlatform, int cashType)
		{
			// Negative or out-of-range indices return 0 instead of throwing.
			if (cashPlatform < 0 || cashPlatform >= this.m_cashRemain.Count)
			{
				return 0;
			}
			if (cashType >= 0 && cashType < this.m_cashRemain[cashPlatform].Count)
			{
				return this.m_cashRemain[cashPlatform][cashType];
			}
			return 0;
		}

		public void SetCashRemain(int cashPlatform, int cashType, int cashRemainCount)
		{
			// For example, on an empty table, setting (2, 1, 7) adds three empty rows, pads row 2
			// with two zeros, and then stores 7. Negative indices are not handled here.
			if (cashPlatform >= this.m_cashRemain.Count)
			{
				int num = cashPlatform - this.m_cashRemain.Count + 1;
				for (int i = 0; i < num; i++)
				{
					this.m_cashRemain.Add(new List<int>());
				}
			}
			if (cashType >= this.m_cashRemain[cashPlatform].Count)
			{
				int num2 = cashType - this.m_cashRemain[cashPlatform].Count + 1;
				for (int i = 0; i < num2; i++)
				{
					this.m_cashRemain[cashPlatform].Add(0);
				}
			}
			this.m_cashRemain[cashPlatform][cashType] = cashRemainCount;
		}

		public void WriteToPacket(SendPacket packet)
		{
			packet.Write(this.m_cashRemain.Count);
			foreach (List<int> cashRemain in this.m_cashRemain)
			{
				packet.Write(cashRemain.Count);
				foreach (int current in cashRemain)
				{
					packet.Write(current);
				}
			}
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			// The table is cleared first so that rows from before the read do not stay behind.
			this.m_cashRemain.Clear();
			int num = packet.ReadInt32();
			for (int i = 0; i < num; i++)
			{
				this.m_cashRemain.Add(new List<int>());
				int num2 = packet.ReadInt32();
				for (int j = 0; j < num2; j++)
				{
					this.m_cashRemain[i].Add(packet.ReadInt32());
				}
			}
		}

		private List<List<int>> m_cashRemain = new List<List<int>>();
	}
}
