/*
 * Holds every PetData keyed by pet type, with a lookup, fixed gacha prices (5000 coins, or 20 cash
 * and 16 cash on retry), and packet methods that write an Int16 count followed by each PetData.
 */
using System;
using System.Collections.Generic;

using VallaDor;

namespace Server
{
	public class PetsData : IPacketSerialize
	{
		public Dictionary<short, PetData> m_petDataList;

		public PetsData()
		{
			m_petDataList = new Dictionary<short, PetData>();
		}

		/// <summary>
		/// ペットのデータを取得します.
		/// </summary>
		public PetData GetPetData(short petType)
		{
			PetData petData;
			if (m_petDataList.TryGetValue(petType, out petData) == false)
				return null;

			return petData;
		}

		/// <summary>
		/// コイン使用時のガチャのコストを取得します.
		/// </summary>
		public static int GetGambleCoinCost()
		{
			return 5000;
		}

		/// <summary>
		/// ダイヤモンド使用時のガチャのコストを取得します.
		/// </summary>
		public static int GetGambleCashCost(bool isRetry)
		{
			if (isRetry)
				return 16;
			return 20;
		}

		/// <summary>
		/// パケットに書き込みます.
		/// </summary>
		public void WriteToPacket(SendPacket packet)
		{
			// Each PetData writes its own type first, so ReadFromPacket needs no separate key.
			packet.Write((Int16)m_petDataList.Count);
			foreach (KeyValuePair<short, PetData> pair in m_petDataList)
				pair.Value.WriteToPacket(packet);
		}

		/// <summary>
		/// パケットから読み込みます.
		/// </summary>
		public void ReadFromPacket(ReceivePacket packet)
		{
			m_petDataList.Clear();
			Int16 count = packet.ReadInt16();
			for (int i = 0; i < count; i++)
			{
				// The 0 given here is replaced by the type read from the packet, which then
				// becomes the key; a repeated type makes Add throw.
				PetData addData = new PetData(0);
				addData.ReadFromPacket(packet);
				m_petDataList.Add(addData.m_pet, addData);
			}
		}
	}
}
