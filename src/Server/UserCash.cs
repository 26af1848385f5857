/*
 * Tracks a 30-day cash purchase window that counts from m_cashBuyDate. While the window is open, a
 * reward can be claimed at most once per calendar day, up to 29 times. Only the two dates and the
 * claim count are serialized.
 */
using System;
using VallaDor;

namespace Server
{
	public class UserCash : IPacketSerialize
	{
		public UserCash()
		{
			this.Init();
		}

		public TimeSpan CashBuyRemain
		{
			get
			{
				// For example, a purchase 10 days ago leaves 20 days. After Init, the MinValue
				// date makes this hugely negative, so buying is allowed.
				return UserCash.m_cashBuyInterval - (ServerData.GetTime() - this.m_cashBuyDate);
			}
		}

		public bool IsCashBuyPossible
		{
			get
			{
				return this.CashBuyRemain <= TimeSpan.Zero;
			}
		}

		public bool IsCashRewardPossible
		{
			get
			{
				// Requires an open window, a last claim on a different calendar date than today,
				// and fewer than 29 claims.
				return !this.IsCashBuyPossible && !(ServerData.GetTime().Date == this.m_cashBuyRewardDate.Date) && this.m_cashBuyRewardCount < UserCash.m_cashRewardCount;
			}
		}

		public void Init()
		{
			this.m_cashBuyDate = DateTime.MinValue;
			this.m_cashBuyRewardDate = DateTime.MinValue;
			this.m_cashBuyRewardCount = 0;
			this.m_cashBuyChanged = false;
		}

		public void WriteToPacket(SendPacket packet)
		{
			packet.Write(this.m_cashBuyDate);
			packet.Write(this.m_cashBuyRewardDate);
			packet.Write(this.m_cashBuyRewardCount);
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			this.m_cashBuyDate = packet.ReadDateTime();
			this.m_cashBuyRewardDate = packet.ReadDateTime();
			this.m_cashBuyRewardCount = packet.ReadByte();
		}

		private DateTime m_cashBuyDate;

		private DateTime m_cashBuyRewardDate;

		private byte m_cashBuyRewardCount;

		private bool m_cashBuyChanged;

		public static readonly TimeSpan m_cashBuyInterval = new TimeSpan(30, 0, 0, 0);

		public static readonly byte m_cashReward = 5;

		public static readonly byte m_cashRewardCount = 29;
	}
}
