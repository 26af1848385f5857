/*
 * Holds one cash-shop entry and moves it to and from packets through IPacketSerialize. The entry
 * carries a platform, a tier, a display order, a pay type, an amount, a store code, a currency, a
 * price, three flags, the display type inherited from Display, and two present slots. An object is
 * made either by the full constructor, or empty and then filled by ReadFromPacket. After that, its
 * data is exposed only through read-only getters. ReadFromPacket and WriteToPacket walk the fields
 * in the same order, so a change to one must be made in the other.
 */
using VallaDor;


namespace Server
{
    /// <summary>
    /// キャッシュ情報
    /// </summary>
	public class Cash : Display, IPacketSerialize
	{
		// Shop tiers: the m_cashType byte (its index in a platform's cash list).
		public enum TYPE : byte { CASH_NORMAL, CASH_DISCOUNT, CASH_DISCOUNT2, CASH_DISCOUNT3, CASH_DISCOUNT4 }
		/// <summary>
		/// Number of present slots per entry. The parameterless constructor and ReadFromPacket each
		/// build an array of exactly two PresentInfo objects.
		/// </summary>
		public const int CashPresentCount = 2;


        /// <summary>
        /// 決算種類
        /// </summary>
		public enum PayType
		{
			Normal,
			Monthly,
		}


        /// <summary>
        /// プラットフォーム
        /// </summary>
		private byte m_cashPlatform;


        /// <summary>
        /// タイプ
        /// </summary>
		private byte m_cashType;


        /// <summary>
        /// 表示順
        /// </summary>
		private byte m_cashOrder;


        /// <summary>
        /// 決算種類
        /// </summary>
		private Cash.PayType m_cashPayType;


        /// <summary>
        /// キャッシュ数
        /// </summary>
		private short m_cash;


        /// <summary>
        /// Store ID
        /// </summary>
		private string m_cashCode;


        /// <summary>
        /// 通過
        /// </summary>
		private string m_cashPriceCurrency;


        /// <summary>
        /// 決算金額
        /// </summary>
		private double m_cashPrice;


        /// <summary>
        /// 使用可能
        /// </summary>
		private bool m_cashEnable;


        /// <summary>
        /// 一回限り購入
        /// </summary>
		private bool m_cashBuyOnce;


        /// <summary>
        /// 表示状態
        /// </summary>
		private bool m_cashDisplay;


        /// <summary>
        /// プレゼント
        /// </summary>
		private PresentInfo[] m_cashPresent;


        /// <summary>
        /// プラットフォーム
        /// </summary>
		public byte CashPlatform
		{
			get
			{
				return this.m_cashPlatform;
			}
		}


        /// <summary>
        /// タイプ
        /// </summary>
		public byte CashType
		{
			get
			{
				return this.m_cashType;
			}
		}


        /// <summary>
        /// 表示順
        /// </summary>
		public byte CashOrder
		{
			get
			{
				return this.m_cashOrder;
			}
		}


        /// <summary>
        /// 決算種類
        /// </summary>
		public Cash.PayType CashPayType
		{
			get
			{
				return this.m_cashPayType;
			}
		}


        /// <summary>
        /// キャッシュ数
        /// </summary>
		public short CashValue
		{
			get
			{
				return this.m_cash;
			}
		}


        /// <summary>
        /// Store ID
        /// </summary>
		public string CashCode
		{
			get
			{
				return this.m_cashCode;
			}
		}


        /// <summary>
        /// 通過
        /// </summary>
		public string CashPriceCurrency
		{
			get
			{
				return this.m_cashPriceCurrency;
			}
		}


        /// <summary>
        /// 決済金額
        /// </summary>
		public double CashPrice
		{
			get
			{
				return this.m_cashPrice;
			}
		}


        /// <summary>
        /// 使用可能
        /// </summary>
		public bool CashEnable
		{
			get
			{
				return this.m_cashEnable;
			}
		}


        /// <summary>
        /// 一回限り購入
        /// </summary>
		public bool CashBuyOnce
		{
			get
			{
				return this.m_cashBuyOnce;
			}
		}


        /// <summary>
        /// 表示状態
        /// </summary>
		public bool CashDisplay
		{
			get
			{
				return this.m_cashDisplay;
			}
		}


        /// <summary>
        /// プレゼント
        /// </summary>
		public PresentInfo[] CashPresent
		{
			get
			{
				// Returns the stored array itself, not a copy, so a caller that changes an entry
				// in it changes this Cash as well.
				return this.m_cashPresent;
			}
		}


        /// <summary>
        /// コンストラクタ
        /// </summary>
		public Cash()
		{
			// The default entry has zero numbers, empty strings rather than null, all flags false
			// and the Normal pay type. m_displayType from the Display base is not set here.
			this.m_cashPlatform = 0;
			this.m_cashType = 0;
			this.m_cashOrder = 0;
			this.m_cashPayType = Cash.PayType.Normal;
			this.m_cash = 0;
			this.m_cashCode = string.Empty;
			this.m_cashPriceCurrency = string.Empty;
			this.m_cashPrice = 0.0;
			this.m_cashEnable = false;
			this.m_cashBuyOnce = false;
			this.m_cashDisplay = false;
			// Each slot gets its own PresentInfo in the Type.None state, so neither slot is null.
			this.m_cashPresent = new PresentInfo[2];
			for (int i = 0; i < this.m_cashPresent.Length; i++)
			{
				this.m_cashPresent[i] = new PresentInfo();
			}
		}



        /// <summary>
        /// コンストラクタ
        /// </summary>
		public Cash(byte cashPlatform, byte cashType, byte cashOrder, Cash.PayType cashPayType, short cash, string cashCode, string cashPriceCurrency, double cashPrice, bool cashEnable, bool cashBuyOnce, bool cashDisplay, Display.DisplayType displayType, PresentInfo[] cashPresent)
		{
			this.m_cashPlatform = cashPlatform;
			this.m_cashType = cashType;
			this.m_cashOrder = cashOrder;
			this.m_cashPayType = cashPayType;
			this.m_cash = cash;
			this.m_cashCode = cashCode;
			this.m_cashPriceCurrency = cashPriceCurrency;
			this.m_cashPrice = cashPrice;
			this.m_cashEnable = cashEnable;
			this.m_cashBuyOnce = cashBuyOnce;
			this.m_cashDisplay = cashDisplay;
			// The caller's array is stored by reference. WriteToPacket writes as many entries as
			// it holds, while ReadFromPacket reads back exactly two, so the two sides stay in step
			// only when two are passed.
			this.m_cashPresent = cashPresent;
			// m_displayType is a field of the Display base class.
			this.m_displayType = displayType;
		}


        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="packet">パケット</param>
		public void ReadFromPacket(ReceivePacket packet)
		{
			// Fields are read in this order: three bytes, the pay type as a byte, a 16-bit cash
			// amount, two strings, a double price, three booleans, the display type byte, then two
			// presents. WriteToPacket follows the same order.
			this.m_cashPlatform = packet.ReadByte();
			this.m_cashType = packet.ReadByte();
			this.m_cashOrder = packet.ReadByte();
			// The byte is cast with no range check, so any value other than 0 or 1 becomes an
			// unnamed PayType.
			this.m_cashPayType = (Cash.PayType)packet.ReadByte();
			this.m_cash = packet.ReadInt16();
			this.m_cashCode = packet.ReadString();
			this.m_cashPriceCurrency = packet.ReadString();
			this.m_cashPrice = packet.ReadDouble();
			this.m_cashEnable = packet.ReadBoolean();
			this.m_cashBuyOnce = packet.ReadBoolean();
			this.m_cashDisplay = packet.ReadBoolean();
			this.m_displayType = (Display.DisplayType)packet.ReadByte();
			// A new array replaces the old one, so any array handed out earlier by CashPresent
			// keeps the previous presents.
			this.m_cashPresent = new PresentInfo[2];
			for (int i = 0; i < this.m_cashPresent.Length; i++)
			{
				this.m_cashPresent[i] = new PresentInfo();
				this.m_cashPresent[i].ReadFromPacket(packet);
			}
		}


        /// <summary>
        /// 書き込み
        /// </summary>
        /// <param name="packet">パケット</param>
		public void WriteToPacket(SendPacket packet)
		{
			// The write order must mirror ReadFromPacket. Moving or changing the type of one field
			// shifts every later field on the reading side.
			packet.Write(this.m_cashPlatform);
			packet.Write(this.m_cashType);
			packet.Write(this.m_cashOrder);
			packet.Write((byte)this.m_cashPayType);
			packet.Write(this.m_cash);
			packet.Write(this.m_cashCode);
			packet.Write(this.m_cashPriceCurrency);
			packet.Write(this.m_cashPrice);
			packet.Write(this.m_cashEnable);
			packet.Write(this.m_cashBuyOnce);
			packet.Write(this.m_cashDisplay);
			// Both the pay type and the display type go out as single bytes, matching the ReadByte
			// casts on the reading side.
			packet.Write((byte)this.m_displayType);
			for (int i = 0; i < this.m_cashPresent.Length; i++)
			{
				packet.Write(this.m_cashPresent[i]);
			}
		}
	}
}
