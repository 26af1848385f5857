/*
 * Holds another player's nickname, picture URL and character data, and carries them through
 * packets. Init, WriteToPacket and ReadFromPacket take a private per-object lock, while SetInfo
 * does not.
 */
using VallaDor;


namespace Server
{
    /// <summary>
    /// 中継リランスレッド情報クラス
    /// </summary>
    public class RelayRunInfo : IPacketSerialize
    {
        object m_asyncObject;

        // コンストラクタ
        public RelayRunInfo()
        {
            this.m_asyncObject = new object();
            // CharacterInfo must exist before Init runs, because Init calls its Init.
            this.m_characterInfo = new CharacterInfo();
            this.Init();
        }


        /// <summary>
        /// ニックネーム
        /// </summary>
        public string m_nickname { get; protected set; }


        /// <summary>
        /// ピクチャーURL
        /// </summary>
        public string m_pictureURL { get; protected set; }


        /// <summary>
        /// キャラクター情報
        /// </summary>
        public CharacterInfo m_characterInfo { get; protected set; }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            lock(this.m_asyncObject)
            {
                this.m_nickname = string.Empty;
                this.m_pictureURL = string.Empty;
                this.m_characterInfo.Init();
            }
        }


        /// <summary>
        /// 情報を設定
        /// </summary>
        /// <param name="nickname"></param>
        /// <param name="pictureURL"></param>
        /// <param name="charInfo"></param>
        public void SetInfo(string nickname, string pictureURL, CharacterInfo charInfo)
        {
            // String.Clone returns the same instance, so the caller's string is stored. A null
            // nickname or pictureURL throws NullReferenceException here.
            this.m_nickname = nickname.Clone() as string;
            this.m_pictureURL = pictureURL.Clone() as string;
            // With a null charInfo, the current character data is left unchanged.
            if (charInfo != null)
                charInfo.Copy(this.m_characterInfo);
        }


        /// <summary>
        /// 書き込み
        /// </summary>
        /// <param name="packet"></param>
        public void WriteToPacket(SendPacket packet)
        {
            lock(this.m_asyncObject)
            {
                // The order nickname, picture URL, character data must match ReadFromPacket.
                packet.Write(this.m_nickname);
                packet.Write(this.m_pictureURL);
                packet.Write(this.m_characterInfo);
            }
        }


        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="packet"></param>
        public void ReadFromPacket(ReceivePacket packet)
        {
            lock(this.m_asyncObject)
            {
                this.m_nickname = packet.ReadString();
                this.m_pictureURL = packet.ReadString();
                // The field keeps the same CharacterInfo object, and packet.Read is handed that
                // object to fill.
                packet.Read(this.m_characterInfo);
            }
        }

    }
}
