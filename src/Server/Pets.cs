/*
 * Keeps a player's PetInfo for each pet type. The constructor seeds it from every PetData in
 * ServerData's PetsData, keyed by the pet type. Queries walk the map under one private lock:
 * whether a gacha of a given grade can still yield something, whether all pets are active, whether
 * all pets or one grade's pets are active at max level, and which pets in a grade range still have
 * room to grow. ReadFromPacket clears the map and rebuilds it from the packet, using the same
 * Int16 count that WriteToPacket writes.
 */
using System;
using System.Collections.Generic;

using VallaDor;

namespace Server
{
	public class Pets : IPacketSerialize
	{
		private object m_asyncObject = new object();

		public Pets()
		{
			m_petList = new Dictionary<short, PetInfo>(ServerData.Instance.m_petsData.m_petDataList.Count);
			foreach (KeyValuePair<short, PetData> pair in ServerData.Instance.m_petsData.m_petDataList)
			{
				PetInfo newInfo = new PetInfo(pair.Value);
				// The key is the PetData's own type rather than the source dictionary's key.
				m_petList.Add(pair.Value.m_pet, newInfo);
			}
		}

		/// <summary>
		/// 持ってるペットリスト.
		/// </summary>
		public Dictionary<short, PetInfo> m_petList
		{
			get;
			protected set;
		}

		/// <summary>
		/// 初期化を行います.
		/// </summary>
		public void Init()
		{
			lock (m_asyncObject)
			{
				foreach (KeyValuePair<short, PetInfo> pair in m_petList)
					pair.Value.Init();
			}
		}

		/// <summary>
		/// ペットのキャラクター情報を取得します.
		/// </summary>
		public PetInfo GetPetInfo(short petType)
		{
			PetInfo info;
			lock (m_asyncObject)
			{
				if (!m_petList.TryGetValue(petType, out info))
					return null;
			}
			return info;
		}


		/// <summary>
		/// 指定したグレードのガチャでペットが排出する可能性のあるものがあるかをチェックします.
		/// </summary>
		public bool PossibleGeneratePet(byte grade)
		{
			lock (m_asyncObject)
			{
				// A grade can still yield something while any enabled pet of that grade is
				// inactive or below level 10. The method returns false once all such pets are
				// active at level 10, or when the grade has no enabled pet.
				foreach (KeyValuePair<short, PetInfo> pair in m_petList)
				{
					if (!pair.Value.m_petData.m_enable)
						continue;
					if (pair.Value.m_petData.m_grade != grade)
						continue;

					if (pair.Value.m_activate == false)
						return true; //有効になっていないので抽選対象.

					if (pair.Value.IsMaxLevel() == false)
						return true; //レベルMAXになっていないので抽選対象.
				}
			}

			return false;
		}

		/// <summary>
		/// ペットをフルコンプリートしているか.
		/// </summary>
		public bool IsFullActivatePet()
		{
			lock (m_asyncObject)
			{
				// Checks every pet, disabled ones included, unlike the grade-filtered queries; an
				// empty map returns true.
				foreach (KeyValuePair<short, PetInfo> pair in m_petList)
				{
					if (!pair.Value.m_activate)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 最大レベルがフルコンプリートているか.
		/// </summary>
		public bool IsFullActivateMaxLevelPet()
		{
			lock (m_asyncObject)
			{
				foreach (KeyValuePair<short, PetInfo> pair in m_petList)
				{
					// A pet must be both active and at level 10; the first one that is not ends
					// the check with false.
					if (!pair.Value.m_activate)
						return false;
					if (!pair.Value.IsMaxLevel())
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 指定したグレードのペットが最大レベルがフルコンプリートているか.
		/// </summary>
		public bool IsFullActivateMaxLevelPetAtGrade(byte grade)
		{
			lock (m_asyncObject)
			{
				// Only enabled pets of the grade are checked, so a grade with none of them counts
				// as complete and returns true.
				foreach (KeyValuePair<short, PetInfo> pair in m_petList)
				{
					if (!pair.Value.m_petData.m_enable)
						continue;
					if (pair.Value.m_petData.m_grade != grade)
						continue;

					if (!pair.Value.m_activate)
						return false;
					if (!pair.Value.IsMaxLevel())
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 最大レベルになっていない、指定したグレードのペットを取得します.
		/// </summary>
		public void GetNoMaxLevelPetAtGrade(byte minGrade, byte maxGrade, List<PetInfo> outPetInfoList)
		{
			// Appends to the caller's list without clearing it. Both grade bounds are inclusive,
			// so 1 and 3 take grades 1, 2 and 3.
			lock (m_asyncObject)
			{
				foreach (KeyValuePair<short, PetInfo> pair in m_petList)
				{
					if (!pair.Value.m_petData.m_enable)
						continue;
					if (pair.Value.m_petData.m_grade < minGrade)
						continue;
					if (pair.Value.m_petData.m_grade > maxGrade)
						continue;

					// Only pets that are active and at level 10 are left out; an inactive pet is
					// listed whatever its level.
					if (pair.Value.m_activate && pair.Value.IsMaxLevel())
						continue;

					// 有効でかつ最大レベルではないので追加.
					outPetInfoList.Add(pair.Value);
				}
			}
		}


		/// <summary>
		/// パケットに書き込みます.
		/// </summary>
		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				// The count is written as Int16, and ReadFromPacket reads it back the same way.
				packet.Write((Int16)m_petList.Count);
				foreach (KeyValuePair<short, PetInfo> pair in m_petList)
					pair.Value.WriteToPacket(packet);
			}
		}

		/// <summary>
		/// パケットから読み込みます.
		/// </summary>
		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				m_petList.Clear();
				Int16 count = packet.ReadInt16();
				for (int i = 0; i < count; i++)
				{
					PetInfo info = new PetInfo(null);
					info.ReadFromPacket(packet);
					// The key comes from the PetData found for the type in the packet; Add throws
					// if a type appears twice.
					m_petList.Add(info.m_petData.m_pet, info);
				}
			}
		}
	}
}
