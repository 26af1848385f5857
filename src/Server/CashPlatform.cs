using VallaDor;


namespace Server
{
    /// <summary>
    /// キャッシュプラットフォーム情報
    /// </summary>
	public class CashPlatform : IPacketSerialize
	{

        /// <summary>
        /// 課金プラットフォーム
        /// </summary>
		public enum Platform
		{
			/// <summary>
			/// The platform is sent as one byte by its enum position. Reordering the members
			/// changes the wire values.
			/// </summary>
			Google,
			Apple,
			ChinaMobile,
			Umi,
			/// <summary>
			/// Count marks the number of real platforms and is not a platform itself.
			/// </summary>
			Count
		}


        /// <summary>
        /// キャッシュタイプ
        /// </summary>
		private CashPlatform.Platform m_cashPlatform;


        /// <summary>
        /// ON/OFF
        /// </summary>
		private bool m_cashOn;


        /// <summary>
        /// キャッシュタイプ
        /// </summary>
		public CashPlatform.Platform CashPlatformType
		{
			get
			{
				return this.m_cashPlatform;
			}
		}

        /// <summary>
        /// ON/OFF
        /// </summary>
		public bool CashOn
		{
			get
			{
				return this.m_cashOn;
			}
			set
			{
                this.m_cashOn = value;
			}
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
		public CashPlatform()
		{
		}


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cashPlatform">キャッシュタイプ</param>
        /// <param name="cashOn">ON/OFF</param>
		public CashPlatform(CashPlatform.Platform cashPlatform, bool cashOn)
		{
			this.m_cashPlatform = cashPlatform;
			this.m_cashOn = cashOn;
		}



        /// <summary>
        /// 書き込み
        /// </summary>
        /// <param name="packet">パケット</param>
		public void WriteToPacket(SendPacket packet)
		{
			// The layout is platform byte then on/off bool, read back in the same order.
			packet.Write((byte)this.m_cashPlatform);
			packet.Write(this.m_cashOn);
		}


        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="packet">パケット</param>
		public void ReadFromPacket(ReceivePacket packet)
		{
			this.m_cashPlatform = (CashPlatform.Platform)packet.ReadByte();
			this.m_cashOn = packet.ReadBoolean();
		}
	}
}
