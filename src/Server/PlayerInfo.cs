/*
 * Holds one player's progress and currencies on top of UserInfo, guarding most changes with the
 * base class's m_asyncObject lock. Hearts are capped at 5 for regeneration, and one heart comes
 * back per 15 minutes counted from m_lastHeartDateTime. GetRemainReceiveHeart, ReceiveHeart and
 * DecreaseHeart share that timer. Stamina, food and fever levels each run from 1 to 20, and their
 * coin costs rise linearly with the level. WriteToPacket and ReadFromPacket add to the base packet
 * layout in one fixed field order, so the two must be changed together.
 */
using System;
using VallaDor;

namespace Server
{
	public class PlayerInfo : UserInfo
	{

		public PlayerInfo()
		{
		}

		public long m_experience
		{
			get;
			set;
		}

		public long m_coin
		{
			get;
			set;
		}

		public int m_heart
		{
			get;
			set;
		}

		public int m_cash
		{
			get;
			set;
		}

		public int m_presentPoint
		{
			get;
			set;
		}

		public byte m_staminaLevel
		{
			get;
			set;
		}

		public byte m_foodLevel
		{
			get;
			set;
		}

		public byte m_feverLevel
		{
			get;
			set;
		}

		public short m_character
		{
			get;
			set;
		}

		public short m_pet
		{
			get;
			set;
		}

		public DateTime m_lastHeartDateTime
		{
			get;
			set;
		}

		public byte m_lastPlayMap
		{
			get;
			set;
		}

		public bool m_firstPetGamble
		{
			get;
			set;
		}

		public bool m_friendRecommand
		{
			get;
			set;
		}

		public bool m_cashBuyOnce
		{
			get;
			set;
		}

		public short m_friendDeleteRemainCount
		{
			get;
			set;
		}

		public DateTime m_registerDate
		{
			get;
			set;
		}

		public int[] m_petGambleCount
		{
			get;
			set;
		}

		public int[] m_jewelryGambleCount
		{
			get;
			set;
		}

		/// <summary>
		/// These sizes match the gamble count arrays, but Init and both packet loops use the
		/// literal 2 rather than these constants.
		/// </summary>
		public const int PetGambleTypeCount = 2;

		public const int JewelryGambleTypeCount = 2;

		/// <summary>
		/// This runs from the UserInfo constructor, before any PlayerInfo constructor body. The
		/// three ability levels start at 1, the heart timer starts at the current server time, and
		/// the register date starts at MinValue.
		/// </summary>
		public override void Init()
		{
			base.Init();
			this.m_experience = 0L;
			this.m_coin = 0L;
			this.m_heart = 0;
			this.m_cash = 0;
			this.m_staminaLevel = 1;
			this.m_foodLevel = 1;
			this.m_feverLevel = 1;
			this.m_character = 0;
			this.m_pet = 0;
			this.m_presentPoint = 0;
			this.m_lastPlayMap = 0;
			this.m_lastHeartDateTime = ServerData.GetTime();
			this.m_firstPetGamble = true;
			this.m_friendRecommand = true;
			this.m_cashBuyOnce = false;
			this.m_friendDeleteRemainCount = 0;
			this.m_registerDate = DateTime.MinValue;
			this.m_petGambleCount = new int[2];
			this.m_jewelryGambleCount = new int[2];
		}

		/// <summary>
		/// Replaces the listed fields under a single lock, so readers holding the lock never see a
		/// half-applied update. The friend flag, the friend delete count and the gamble counts are
		/// left as they were.
		/// </summary>
		public void SetInfo(string nickname, int level, long experience, long coin, int heart, int cash, int weekGamePoint, int bestGamePoint, int presentPoint, short character, short pet, int totalRank, byte staminaLevel, byte foodLevel, byte feverLevel, string pictureURL, short lastPlayCharType, short lastPlayPetType, DateTime lastHeartDateTime, byte lastPlayMap, int lastWeekGamePoint, bool firstPetGamble, bool cashBuyOnce, DateTime registerDate)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				this.m_nickname = nickname;
				this.m_level = level;
				this.m_experience = experience;
				this.m_coin = coin;
				this.m_heart = heart;
				this.m_cash = cash;
				this.m_weekGamePoint = weekGamePoint;
				this.m_bestGamePoint = bestGamePoint;
				this.m_presentPoint = presentPoint;
				this.m_character = character;
				this.m_pet = pet;
				this.m_totalRank = totalRank;
				this.m_staminaLevel = staminaLevel;
				this.m_foodLevel = foodLevel;
				this.m_feverLevel = feverLevel;
				this.m_pictureURL = pictureURL;
				this.m_lastPlayCharType = lastPlayCharType;
				this.m_lastPlayPetType = lastPlayPetType;
				this.m_lastPlayMap = lastPlayMap;
				this.m_lastHeartDateTime = lastHeartDateTime;
				this.m_firstPetGamble = firstPetGamble;
				this.m_cashBuyOnce = cashBuyOnce;
				this.m_lastWeekGamePoint = lastWeekGamePoint;
				this.m_registerDate = registerDate;
			}
		}

		public TimeSpan GetRemainReceiveHeart()
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				// At 5 or more hearts nothing regenerates, so MaxValue acts as "never".
				if (this.m_heart >= 5)
				{
					return TimeSpan.MaxValue;
				}
				TimeSpan timeSpan = ServerData.GetTime() - this.m_lastHeartDateTime;
				TimeSpan destinationTimeSpan = new TimeSpan(0, 15, 0);
				if (timeSpan >= destinationTimeSpan)
				{
					return TimeSpan.Zero;
				}
				// For example, 10 minutes since the last heart leaves 5 minutes to wait.
				return destinationTimeSpan - timeSpan;
			}
		}

		public bool ReceiveHeart()
		{
			TimeSpan timeSpan = new TimeSpan(0, 15, 0);
			// The remaining time is above 15 minutes only when it is MaxValue, so this returns
			// false only when the player holds 5 or more hearts.
			if (this.GetRemainReceiveHeart() > timeSpan)
			{
				return false;
			}
			TimeSpan timeSpan2 = ServerData.GetTime() - this.m_lastHeartDateTime;
			int num = 0;
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				// Counts whole 15-minute periods since the timer. For example, with 1 heart and 35
				// minutes elapsed, num is 2 and the player ends with 3 hearts.
				while (timeSpan2 >= timeSpan)
				{
					if (this.m_heart >= 5)
					{
						break;
					}
					timeSpan2 -= timeSpan;
					num++;
				}
				if (num > 0)
				{
					// The timer restarts at the current time, so any leftover part of a period is
					// dropped; in the 35-minute example, 5 minutes are lost.
					this.m_lastHeartDateTime = ServerData.GetTime();
				}
				// The gain is clipped so hearts do not pass 5. For example, with 2 hearts and 50
				// minutes elapsed, 3 periods are counted and the clip allows 3.
				if (num > 5 - this.m_heart)
				{
					num = 5 - this.m_heart;
				}
			}
			this.IncreaseHeart(num);
			// Returns true even when no full period has passed and num is 0.
			return true;
		}

		/// <summary>
		/// Adds experience and coins, keeps the higher of the old and new weekly and best points,
		/// and records the last character and pet. If the level went up, hearts are refilled to 5.
		/// Returns whether the level rose.
		/// </summary>
		public bool ApplyGameResult(long gameExperience, long gameCoin, int gamePoint, short lastPlayCharType, short lastPlayPetType)
		{
			object asyncObject = this.m_asyncObject;
			bool result;
			lock (asyncObject)
			{
				bool flag = this.IncreaseExperience(gameExperience);
				this.IncreaseCoin(gameCoin);
				if (gamePoint > this.m_weekGamePoint)
				{
					this.m_weekGamePoint = gamePoint;
				}
				if (gamePoint > this.m_bestGamePoint)
				{
					this.m_bestGamePoint = gamePoint;
				}
				this.m_lastPlayCharType = lastPlayCharType;
				this.m_lastPlayPetType = lastPlayPetType;
				if (flag)
				{
					int num = 5 - this.m_heart;
					if (num > 0)
					{
						this.IncreaseHeart(num);
					}
				}
				result = flag;
			}
			return result;
		}

		public bool IncreaseExperience(long experience)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				this.m_experience += experience;
				// The level is recomputed from total experience by the shared level calculator and
				// can only go up here, never down.
				int levelFromExperience = ServerData.Instance.m_userLevelCalculator.GetLevelFromExperience(this.m_experience);
				if (levelFromExperience > this.m_level)
				{
					this.m_level = levelFromExperience;
					return true;
				}
			}
			return false;
		}

		public void IncreaseCoin(long coin)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				this.m_coin += coin;
			}
		}

		public bool DecreaseCoin(long coin)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				// If the balance is too small, the call fails and leaves the balance unchanged.
				// For example, with 100 coins, a request for 150 returns false.
				if (this.m_coin < coin)
				{
					return false;
				}
				this.m_coin -= coin;
			}
			return true;
		}

		public void IncreaseCash(int cash)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				this.m_cash += cash;
			}
		}

		public bool DecreaseCash(int cash)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				if (this.m_cash < cash)
				{
					return false;
				}
				this.m_cash -= cash;
			}
			return true;
		}

		public void IncreaseHeart(int heart)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				this.m_heart += heart;
			}
		}

		public bool DecreaseHeart(int heart)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				if (this.m_heart < heart)
				{
					return false;
				}
				this.m_heart -= heart;
				// The timer restarts when hearts land on exactly 4, which is how spending from a
				// full 5 starts regeneration. Going from 5 to 3 in one call does not reset it.
				if (this.m_heart == 4)
				{
					this.m_lastHeartDateTime = ServerData.GetTime();
				}
			}
			return true;
		}

		public void IncreasePresentPoint(int presentPoint)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				this.m_presentPoint += presentPoint;
			}
		}

		public bool DecreasePresentPoint(int presentPoint)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				if (this.m_presentPoint < presentPoint)
				{
					return false;
				}
				this.m_presentPoint -= presentPoint;
			}
			return true;
		}

		public long GetCoinForStaminaLevelUp()
		{
			if (this.m_staminaLevel <= 19)
			{
				// For example, level 1 costs 700 and level 19 costs 700 + 18*500 = 9700. At level
				// 20 and above, 99999999 is returned instead of a price.
				return (long)(700 + (this.m_staminaLevel - 1) * 500);
			}
			return 99999999L;
		}

		public long GetCoinForFoodLevelUp()
		{
			// Food costs 800 + 600 per level above 1, and fever below costs 600 + 400 per level
			// above 1.
			if (this.m_foodLevel <= 19)
			{
				return (long)(800 + (this.m_foodLevel - 1) * 600);
			}
			return 99999999L;
		}

		public long GetCoinForFeverLevelUp()
		{
			if (this.m_feverLevel <= 19)
			{
				return (long)(600 + (this.m_feverLevel - 1) * 400);
			}
			return 99999999L;
		}

		public byte GetMaxAbilityLevel()
		{
			return 20;
		}

		public double GetPointBonus()
		{
			return (double)ValueForPlayerLevel.GetPointBonusPerPlayerLevel(this.m_level);
		}

		/// <summary>
		/// These level-up methods charge no coins; they only enforce the cap from
		/// GetMaxAbilityLevel. They also do not take the lock.
		/// </summary>
		public bool StanimaLevelUp()
		{
			if (this.m_staminaLevel >= this.GetMaxAbilityLevel())
			{
				return false;
			}
			this.m_staminaLevel += 1;
			return true;
		}

		public bool FoodLevelUp()
		{
			if (this.m_foodLevel >= this.GetMaxAbilityLevel())
			{
				return false;
			}
			this.m_foodLevel += 1;
			return true;
		}

		public bool FeverLevelUp()
		{
			if (this.m_feverLevel >= this.GetMaxAbilityLevel())
			{
				return false;
			}
			this.m_feverLevel += 1;
			return true;
		}

		public void SetLastPlayMap(byte map)
		{
			this.m_lastPlayMap = map;
		}

		public void SetFriendRecommand(bool friendRecommand)
		{
			this.m_friendRecommand = friendRecommand;
		}

		public void SetPetGambleCount(int gambleType, int gambleCount)
		{
			// gambleType must be 0 or 1, or the array index throws.
			this.m_petGambleCount[gambleType] = gambleCount;
		}

		public void SetJewelryGambleCount(int gambleType, int gambleCount)
		{
			this.m_jewelryGambleCount[gambleType] = gambleCount;
		}

		public void SetFriendDeleteRemainCount(short friendDeleteRemainCount)
		{
			this.m_friendDeleteRemainCount = friendDeleteRemainCount;
		}

		/// <summary>
		/// The base is 10 experience per second of play. Above level 1, a bonus of 1% per (level +
		/// 1) / 2, using integer division, is added. For example, level 5 with 60 seconds gives 3%,
		/// so 600 + 18 = 618.
		/// </summary>
		public long CalcurateExperience(int playSecond)
		{
			double num = 0.0;
			if (this.m_level > 1)
			{
				long num2 = (long)(this.m_level + 1) / 2L;
				num = (double)num2 * 0.01;
			}
			long num3 = (long)(playSecond * 10);
			long num4 = (long)((double)num3 * num);
			return num3 + num4;
		}

		/// <summary>
		/// Fields go out after the base fields in this exact order. The last-play map, the first
		/// pet gamble flag and the register date are not sent.
		/// </summary>
		public override void WriteToPacket(SendPacket packet)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				base.WriteToPacket(packet);
				packet.Write(this.m_experience);
				packet.Write(this.m_coin);
				packet.Write(this.m_heart);
				packet.Write(this.m_cash);
				packet.Write(this.m_presentPoint);
				packet.Write(this.m_character);
				packet.Write(this.m_pet);
				packet.Write(this.m_staminaLevel);
				packet.Write(this.m_foodLevel);
				packet.Write(this.m_feverLevel);
				packet.Write(this.m_friendRecommand);
				packet.Write(this.m_cashBuyOnce);
				packet.Write(this.m_lastHeartDateTime);
				packet.Write(this.m_friendDeleteRemainCount);
				for (int i = 0; i < 2; i++)
				{
					packet.Write(this.m_petGambleCount[i]);
				}
				for (int j = 0; j < 2; j++)
				{
					packet.Write(this.m_jewelryGambleCount[j]);
				}
			}
		}

		public override void ReadFromPacket(ReceivePacket packet)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				base.ReadFromPacket(packet);
				this.m_experience = packet.ReadInt64();
				this.m_coin = packet.ReadInt64();
				this.m_heart = packet.ReadInt32();
				this.m_cash = packet.ReadInt32();
				this.m_presentPoint = packet.ReadInt32();
				this.m_character = packet.ReadInt16();
				this.m_pet = packet.ReadInt16();
				this.m_staminaLevel = packet.ReadByte();
				this.m_foodLevel = packet.ReadByte();
				this.m_feverLevel = packet.ReadByte();
				this.m_friendRecommand = packet.ReadBoolean();
				this.m_cashBuyOnce = packet.ReadBoolean();
				this.m_lastHeartDateTime = packet.ReadDateTime();
				this.m_friendDeleteRemainCount = packet.ReadInt16();
				// Values are read into the existing arrays, so Init must already have created them
				// with length 2.
				for (int i = 0; i < 2; i++)
				{
					this.m_petGambleCount[i] = packet.ReadInt32();
				}
				for (int j = 0; j < 2; j++)
				{
					this.m_jewelryGambleCount[j] = packet.ReadInt32();
				}
			}
		}
	}
}
