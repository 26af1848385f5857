using VallaDor;


namespace Server
{
    // ハート情報クラス
	public class Heart : Display, IPacketSerialize
	{
		// Shop tiers: the m_heartType byte (its index in the HEART_SHOP list).
		public enum TYPE : byte { HEART_NORMAL, HEART_DISCOUNT, HEART_DISCOUNT2, HEART_DISCOUNT3, HEART_DISCOUNT4 }

        /// <summary>
        /// ハートタイプ
        /// </summary>
		private byte m_heartType;


        /// <summary>
        /// ハート数
        /// </summary>
		private int m_heart;


        /// <summary>
        /// 価格
        /// </summary>
		private int m_heartPrice;


        /// <summary>
        /// ハートタイプ
        /// </summary>
		public byte HeartType
		{
			get
			{
				return this.m_heartType;
			}
		}


        /// <summary>
        /// ハート数
        /// </summary>
		public int HeartValue
		{
			get
			{
				return this.m_heart;
			}
		}


        /// <summary>
        /// 価格
        /// </summary>
		public int HeartPrice
		{
			get
			{
				return this.m_heartPrice;
			}
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
		public Heart()
		{
		}


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="heartType">ハートタイプ</param>
        /// <param name="heart">ハート数</param>
        /// <param name="heartPrice">価格</param>
        /// <param name="displayType">表示タイプ</param>
		public Heart(byte heartType, int heart, int heartPrice, Display.DisplayType displayType)
		{
			// Display type is a base-class field. It is sent last as one byte.
			this.m_heartType = heartType;
			this.m_heart = heart;
			this.m_heartPrice = heartPrice;
			this.m_displayType = displayType;
		}


        /// <summary>
        /// 書き込み
        /// </summary>
        /// <param name="packet">パケット</param>
		public void WriteToPacket(SendPacket packet)
		{
			// The layout is type byte, int32 hearts, int32 price, display byte. ReadFromPacket
			// must keep this order.
			packet.Write(this.m_heartType);
			packet.Write(this.m_heart);
			packet.Write(this.m_heartPrice);
			packet.Write((byte)this.m_displayType);
		}


        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="packet">パケット</param>
		public void ReadFromPacket(ReceivePacket packet)
		{
			this.m_heartType = packet.ReadByte();
			this.m_heart = packet.ReadInt32();
			this.m_heartPrice = packet.ReadInt32();
			this.m_displayType = (Display.DisplayType)packet.ReadByte();
		}
	}
}
