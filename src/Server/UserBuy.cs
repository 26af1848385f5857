/*
 * Tracks a user's cumulative cash purchase total and the buy step, plus three completion flags
 * with dates. A static ladder of eight reward tiers is keyed by rising price thresholds.
 * GetNextReward and GetNextPrice find the first tier whose threshold is above the user's
 * m_cashBuyPrice. The state is sent and received through IPacketSerialize in a fixed field order.
 */
using System;
using VallaDor;

namespace Server
{
	public class UserBuy : IPacketSerialize
	{
		public UserBuy()
		{
			this.Init();
		}

		static UserBuy()
		{
			// The table is built once for all instances, in ascending price order, and the
			// next-tier lookups depend on that order. Every tier has three reward slots: coins,
			// hearts, and a third slot that holds a Character or Pet present in tiers 0, 2 and 3
			// and is null in the others. Callers must check that slot for null.
			m_userBuyReward = new UserBuy.UserBuyReward[8];
			m_userBuyReward[0] = new UserBuy.UserBuyReward();
			m_userBuyReward[0].m_cashBuyPrice = 10;
			m_userBuyReward[0].m_cashBuyReward = new PresentInfo[3];
			m_userBuyReward[0].m_cashBuyReward[0] = new PresentInfo(PresentInfo.Type.Coin, 0, 1000);
			m_userBuyReward[0].m_cashBuyReward[1] = new PresentInfo(PresentInfo.Type.Heart, 0, 500);
			m_userBuyReward[0].m_cashBuyReward[2] = new PresentInfo(PresentInfo.Type.Character, 0, 1);
			m_userBuyReward[1] = new UserBuy.UserBuyReward();
			m_userBuyReward[1].m_cashBuyPrice = 50;
			m_userBuyReward[1].m_cashBuyReward = new PresentInfo[3];
			m_userBuyReward[1].m_cashBuyReward[0] = new PresentInfo(PresentInfo.Type.Coin, 0, 3000);
			m_userBuyReward[1].m_cashBuyReward[1] = new PresentInfo(PresentInfo.Type.Heart, 0, 1000);
			m_userBuyReward[1].m_cashBuyReward[2] = null;
			m_userBuyReward[2] = new UserBuy.UserBuyReward();
			m_userBuyReward[2].m_cashBuyPrice = 100;
			m_userBuyReward[2].m_cashBuyReward = new PresentInfo[3];
			m_userBuyReward[2].m_cashBuyReward[0] = new PresentInfo(PresentInfo.Type.Coin, 0, 10000);
			m_userBuyReward[2].m_cashBuyReward[1] = new PresentInfo(PresentInfo.Type.Heart, 0, 3000);
			m_userBuyReward[2].m_cashBuyReward[2] = new PresentInfo(PresentInfo.Type.Character, 1, 1);
			m_userBuyReward[3] = new UserBuy.UserBuyReward();
			m_userBuyReward[3].m_cashBuyPrice = 200;
			m_userBuyReward[3].m_cashBuyReward = new PresentInfo[3];
			m_userBuyReward[3].m_cashBuyReward[0] = new PresentInfo(PresentInfo.Type.Coin, 0, 20000);
			m_userBuyReward[3].m_cashBuyReward[1] = new PresentInfo(PresentInfo.Type.Heart, 0, 8000);
			m_userBuyReward[3].m_cashBuyReward[2] = new PresentInfo(PresentInfo.Type.Pet, 1, 1);
			m_userBuyReward[4] = new UserBuy.UserBuyReward();
			m_userBuyReward[4].m_cashBuyPrice = 500;
			m_userBuyReward[4].m_cashBuyReward = new PresentInfo[3];
			m_userBuyReward[4].m_cashBuyReward[0] = new PresentInfo(PresentInfo.Type.Coin, 0, 50000);
			m_userBuyReward[4].m_cashBuyReward[1] = new PresentInfo(PresentInfo.Type.Heart, 0, 20000);
			m_userBuyReward[4].m_cashBuyReward[2] = null;
			m_userBuyReward[5] = new UserBuy.UserBuyReward();
			m_userBuyReward[5].m_cashBuyPrice = 1000;
			m_userBuyReward[5].m_cashBuyReward = new PresentInfo[3];
			m_userBuyReward[5].m_cashBuyReward[0] = new PresentInfo(PresentInfo.Type.Coin, 0, 80000);
			m_userBuyReward[5].m_cashBuyReward[1] = new PresentInfo(PresentInfo.Type.Heart, 0, 40000);
			m_userBuyReward[5].m_cashBuyReward[2] = null;
			m_userBuyReward[6] = new UserBuy.UserBuyReward();
			m_userBuyReward[6].m_cashBuyPrice = 2000;
			m_userBuyReward[6].m_cashBuyReward = new PresentInfo[3];
			m_userBuyReward[6].m_cashBuyReward[0] = new PresentInfo(PresentInfo.Type.Coin, 0, 100000);
			m_userBuyReward[6].m_cashBuyReward[1] = new PresentInfo(PresentInfo.Type.Heart, 0, 60000);
			m_userBuyReward[6].m_cashBuyReward[2] = null;
			m_userBuyReward[7] = new UserBuy.UserBuyReward();
			m_userBuyReward[7].m_cashBuyPrice = 5000;
			m_userBuyReward[7].m_cashBuyReward = new PresentInfo[3];
			m_userBuyReward[7].m_cashBuyReward[0] = new PresentInfo(PresentInfo.Type.Coin, 0, 200000);
			m_userBuyReward[7].m_cashBuyReward[1] = new PresentInfo(PresentInfo.Type.Heart, 0, 100000);
			m_userBuyReward[7].m_cashBuyReward[2] = null;
		}

		public int CashBuyPrice
		{
			get
			{
				return this.m_cashBuyPrice;
			}
		}

		public UserBuy.BuyStep CashBuyStep
		{
			get
			{
				return this.m_cashBuyStep;
			}
		}

		public UserBuy.UserBuyReward GetNextReward()
		{
			for (int i = 0; i < m_userBuyReward.Length; i++)
			{
				// The comparison is strict, so reaching a threshold exactly moves to the next
				// tier. For example, 50 gives the 100 tier and 60 also gives the 100 tier; at 5000
				// or more, the result is null.
				if (this.m_cashBuyPrice < m_userBuyReward[i].m_cashBuyPrice)
				{
					return m_userBuyReward[i];
				}
			}
			return null;
		}

		public int GetNextPrice()
		{
			for (int i = 0; i < m_userBuyReward.Length; i++)
			{
				if (this.m_cashBuyPrice < m_userBuyReward[i].m_cashBuyPrice)
				{
					return m_userBuyReward[i].m_cashBuyPrice;
				}
			}
			// 0 is returned past the last tier; no tier has that price.
			return 0;
		}

		public void Init()
		{
			this.m_cashBuyCount = 0;
			this.m_cashBuyPrice = 0;
			this.m_cashBuyDate = DateTime.MinValue;
			this.m_cashBuyStep = UserBuy.BuyStep.BuyFirst;
			// The arrays are created here and only filled by ReadFromPacket, so Init (run by the
			// constructor) must come first.
			this.m_cashBuyComplete = new bool[3];
			this.m_cashBuyCompleteDate = new DateTime[3];
			this.m_cashBuyChanged = false;
			for (int i = 0; i < 3; i++)
			{
				this.m_cashBuyComplete[i] = false;
				// Completion dates start at the current server time, not at MinValue.
				this.m_cashBuyCompleteDate[i] = ServerData.GetTime();
			}
		}

		public void WriteToPacket(SendPacket packet)
		{
			packet.Write(this.m_cashBuyCount);
			packet.Write(this.m_cashBuyPrice);
			packet.Write(this.m_cashBuyDate);
			// The step travels as a single byte and is cast back to BuyStep on read without a
			// range check.
			packet.Write((byte)this.m_cashBuyStep);
			for (int i = 0; i < 3; i++)
			{
				packet.Write(this.m_cashBuyComplete[i]);
			}
			for (int i = 0; i < 3; i++)
			{
				packet.Write(this.m_cashBuyCompleteDate[i]);
			}
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			this.m_cashBuyCount = packet.ReadInt32();
			this.m_cashBuyPrice = packet.ReadInt32();
			this.m_cashBuyDate = packet.ReadDateTime();
			this.m_cashBuyStep = (UserBuy.BuyStep)packet.ReadByte();
			for (int i = 0; i < 3; i++)
			{
				this.m_cashBuyComplete[i] = packet.ReadBoolean();
			}
			for (int i = 0; i < 3; i++)
			{
				this.m_cashBuyCompleteDate[i] = packet.ReadDateTime();
			}
		}

		private static UserBuy.UserBuyReward[] m_userBuyReward;

		private int m_cashBuyCount;

		private int m_cashBuyPrice;

		private DateTime m_cashBuyDate;

		private UserBuy.BuyStep m_cashBuyStep;

		private bool[] m_cashBuyComplete;

		private DateTime[] m_cashBuyCompleteDate;

		private bool m_cashBuyChanged;

		public class UserBuyReward
		{
			public int m_cashBuyPrice;

			public PresentInfo[] m_cashBuyReward;
		}

		public enum BuyStep
		{
			BuyFirst,
			BuyFirstInDay,
			Buy,
			/// <summary>
			/// Count is the number of real steps, not a step itself.
			/// </summary>
			Count
		}
	}
}
