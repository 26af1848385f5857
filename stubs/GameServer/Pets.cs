// Stand-in for the game's server: the pets (PET_GAMBLE, PET_LEVELUP, PET_MIX, PET_SELECT, PET_LIMITEDBUY).
using System.Collections.Generic;
using Server;
using VallaDor;

public static partial class GameServer
{
	// In: u8 type (0 coin, 1 cash), bool retry. A free draw of that type is spent first, else the
	// PetsData price is paid; the pet is drawn among the pets below their top level, of the lowest
	// grade for coin, of the next two for cash (none left: AlreadyMaxLevelAtGrade). A new pet is
	// hatched, an owned one goes up a level. Out (always): result, u8 type, i32 free draws left;
	// [i32 cash, i64 coin, i64 bonus coin (0), i16 pet, PetInfo].
	[Handler(GameClientProtocol.PET_GAMBLE)]
	static void OnPetGamble(Session session, ReceivePacket packet)
	{
		byte type = packet.ReadByte();
		bool retry = packet.ReadBoolean();
		Account a = session.m_account;
		PlayerInfo p = a.m_playerInfo;
		List<PetInfo> candidates = new List<PetInfo>();
		a.m_pets.GetNoMaxLevelPetAtGrade(GambleGrade(type, 0), GambleGrade(type, 1), candidates);
		NetErrorDefine result = candidates.Count == 0 ? NetErrorDefine.AlreadyMaxLevelAtGrade
			: PayGamble(p, p.m_petGambleCount, type, PetsData.GetGambleCoinCost(), PetsData.GetGambleCashCost(retry));
		SendPacket reply = Create(GameClientProtocol.PET_GAMBLE);
		reply.Write((byte)result);
		reply.Write(type);
		reply.Write(p.m_petGambleCount[type]);
		if (result == NetErrorDefine.Success)
		{
			PetInfo pet = candidates[Randomize.RandomRange(0, candidates.Count)];
			if (pet.Activate() == false) pet.IncreaseLevel();
			reply.Write(p.m_cash);
			reply.Write(p.m_coin);
			reply.Write(0L);
			reply.Write(pet.m_petData.m_pet);
			reply.Write(pet);
		}
		session.Send(reply);
	}

	// In: i16 pet. An owned one goes up a level for PetInfo's coin price (AlreadyMaxLevelAtGrade at
	// its top level). Out: result [i64 coin, i16 pet, PetInfo].
	[Handler(GameClientProtocol.PET_LEVELUP)]
	static void OnPetLevelUp(Session session, ReceivePacket packet)
	{
		short type = packet.ReadInt16();
		Account a = session.m_account;
		PetInfo pet = a.m_pets.GetPetInfo(type);
		NetErrorDefine result = pet == null || pet.IsActivate() == false ? NetErrorDefine.InvalidPet
			: pet.IsMaxLevel() ? NetErrorDefine.AlreadyMaxLevelAtGrade : Pay(a.m_playerInfo, false, pet.GetCoinForLevelUp());
		SendPacket reply = Create(GameClientProtocol.PET_LEVELUP);
		reply.Write((byte)result);
		if (result == NetErrorDefine.Success)
		{
			pet.IncreaseLevel();
			reply.Write(a.m_playerInfo.m_coin);
			reply.Write(type);
			reply.Write(pet);
		}
		session.Send(reply);
	}

	// In: u8 type (0 coin, 1 cash), i16 pet, i16 pet: two owned pets of one grade at their top
	// level, below the top grade (else InvalidPet). For the first one's mix price both are given up
	// for a pet of the next grade below its top level (none left: AlreadyMaxLevelAtGrade), new or
	// raised a level. Out: result [i64 coin, i32 cash, i16 pet, PetInfo, i16 pet, PetInfo, i16 result,
	// PetInfo, i32 (0)].
	[Handler(GameClientProtocol.PET_MIX)]
	static void OnPetMix(Session session, ReceivePacket packet)
	{
		bool cash = packet.ReadByte() == 1;
		short type1 = packet.ReadInt16(), type2 = packet.ReadInt16();
		Account a = session.m_account;
		PetInfo pet1 = a.m_pets.GetPetInfo(type1), pet2 = a.m_pets.GetPetInfo(type2);
		List<PetInfo> candidates = new List<PetInfo>();
		NetErrorDefine result = NetErrorDefine.InvalidPet;
		if (type1 != type2 && Mixable(pet1) && Mixable(pet2) && pet1.m_petData.m_grade == pet2.m_petData.m_grade)
		{
			byte grade = (byte)(pet1.m_petData.m_grade + 1);
			a.m_pets.GetNoMaxLevelPetAtGrade(grade, grade, candidates);
			result = candidates.Count == 0 ? NetErrorDefine.AlreadyMaxLevelAtGrade : Pay(a.m_playerInfo, cash, cash ? pet1.GetCashForMix() : pet1.GetCoinForMix());
		}
		SendPacket reply = Create(GameClientProtocol.PET_MIX);
		reply.Write((byte)result);
		if (result == NetErrorDefine.Success)
		{
			pet1.Remove();
			pet2.Remove();
			PetInfo made = candidates[Randomize.RandomRange(0, candidates.Count)];
			if (made.Activate() == false) made.IncreaseLevel();
			reply.Write(a.m_playerInfo.m_coin);
			reply.Write(a.m_playerInfo.m_cash);
			reply.Write(type1);
			reply.Write(pet1);
			reply.Write(type2);
			reply.Write(pet2);
			reply.Write(made.m_petData.m_pet);
			reply.Write(made);
			reply.Write(0);
		}
		session.Send(reply);
	}

	static bool Mixable(PetInfo pet)
	{
		return pet != null && pet.IsActivate() && pet.IsMaxLevel() && pet.IsMaxGrade() == false;
	}

	// In: i16 pet; an owned one goes with the player. No reply (the client has no handler for it).
	[Handler(GameClientProtocol.PET_SELECT)]
	static void OnPetSelect(Session session, ReceivePacket packet)
	{
		short type = packet.ReadInt16();
		PetInfo pet = session.m_account.m_pets.GetPetInfo(type);
		if (pet != null && pet.IsActivate()) session.m_account.m_playerInfo.m_pet = type;
	}

	// In: i16 pet: one not owned and on limited sale (else InvalidPet), for its cash price.
	// Out: result [i32 cash, i16 pet, PetInfo].
	[Handler(GameClientProtocol.PET_LIMITEDBUY)]
	static void OnPetLimitedBuy(Session session, ReceivePacket packet)
	{
		short type = packet.ReadInt16();
		Account a = session.m_account;
		PetInfo pet = a.m_pets.GetPetInfo(type);
		NetErrorDefine result = pet == null || pet.IsActivate() || pet.m_petData.IsLimitedSale() == false ? NetErrorDefine.InvalidPet
			: Pay(a.m_playerInfo, true, pet.m_petData.m_limitedSaleCashPrice);
		SendPacket reply = Create(GameClientProtocol.PET_LIMITEDBUY);
		reply.Write((byte)result);
		if (result == NetErrorDefine.Success)
		{
			pet.Activate();
			reply.Write(a.m_playerInfo.m_cash);
			reply.Write(type);
			reply.Write(pet);
		}
		session.Send(reply);
	}

	// The grades a draw of this type (0 coin, 1 cash) gives: end 0 is the lowest, end 1 the highest.
	static byte GambleGrade(byte type, int end)
	{
		return (byte)(type == 0 ? 1 : 2 + end);
	}

	// A draw: a free one of its type if the account has one left, else the coin or cash price.
	static NetErrorDefine PayGamble(PlayerInfo p, int[] freeCounts, byte type, long coin, long cash)
	{
		if (freeCounts[type] > 0)
		{
			--freeCounts[type];
			return NetErrorDefine.Success;
		}
		return Pay(p, type == 1, type == 1 ? cash : coin);
	}
}
