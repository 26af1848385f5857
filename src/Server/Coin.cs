using VallaDor;


namespace Server
{
    /// <summary>
    /// コイン情報
    /// </summary>
	public class Coin : Display, IPacketSerialize
	{
		// Shop tiers: the m_coinType byte (its index in the COIN_SHOP list).
		public enum TYPE : byte { COIN_NORMAL, COIN_DISCOUNT, COIN_DISCOUNT2, COIN_DISCOUNT3, COIN_DISCOUNT4 }

        /// <summary>
        /// コインタイプ
        /// </summary>
		private byte m_coinType;


        /// <summary>
        /// コイン数
        /// </summary>
		private int m_coin;


        /// <summary>
        /// 価格
        /// </summary>
		private int m_coinPrice;


        /// <summary>
        /// コンストラクタ
        /// </summary>
		public Coin()
		{
		}


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="coinType">コインタイプ</param>
        /// <param name="coin">コイン数</param>
        /// <param name="coinPrice">価格</param>
        /// <param name="displayType">表示タイプ</param>
		public Coin(byte coinType, int coin, int coinPrice, Display.DisplayType displayType)
		{
			// Display type is a base-class field. It is sent last as one byte.
			this.m_coinType = coinType;
			this.m_coin = coin;
			this.m_coinPrice = coinPrice;
			this.m_displayType = displayType;
		}


        /// <summary>
        /// コインタイプ
        /// </summary>
		public byte CoinType
		{
			get
			{
				return this.m_coinType;
			}
		}


        /// <summary>
        /// コイン数
        /// </summary>
		public int CoinValue
		{
			get
			{
				return this.m_coin;
			}
		}


        /// <summary>
        /// 価格
        /// </summary>
		public int CoinPrice
		{
			get
			{
				return this.m_coinPrice;
			}
		}


        /// <summary>
        /// 書き込み
        /// </summary>
        /// <param name="packet">パケット</param>
		public void WriteToPacket(SendPacket packet)
		{
			// The layout is type byte, int32 coins, int32 price, display byte. ReadFromPacket must
			// keep this order.
			packet.Write(this.m_coinType);
			packet.Write(this.m_coin);
			packet.Write(this.m_coinPrice);
			packet.Write((byte)this.m_displayType);
		}


        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="packet">パケット</param>
		public void ReadFromPacket(ReceivePacket packet)
		{
			this.m_coinType = packet.ReadByte();
			this.m_coin = packet.ReadInt32();
			this.m_coinPrice = packet.ReadInt32();
			this.m_displayType = (Display.DisplayType)packet.ReadByte();
		}
	}
}
