/*
 * Gives process-wide access to the game's master data holders and calculators through one lazily
 * created instance, and provides a clock that can be shifted. The first read of Instance runs the
 * protected constructor, which creates every holder, and later reads return that same object.
 * GetTime adds the static m_differTime offset to the local clock, so all time read through it
 * moves together when the offset changes.
 */
using System;

namespace Server
{
    /// <summary>
    /// サーバーデータクラス
    /// </summary>
    public class ServerData
    {
        // 差分時間
        public static TimeSpan m_differTime = TimeSpan.Zero;

        // キャラクターズデータ
        public CharactersData m_charactersData { get; protected set; }

        // ペットズデータ
        public PetsData m_petsData { get; protected set; }

        // ミッションズデータ
        public MissionsData m_missionsData { get; protected set; }

        // ブーストズデータ
        public BoostsData m_boostsData { get; protected set; }

        // アクセサリーズデータ
        public JewelrysData m_jewelrysData { get; protected set; }

        // ユーザーレベル計算クラス
        public UserLevelCalculator m_userLevelCalculator { get; protected set; }

        // キャラクターレベル計算クラス
        public CharacterLevelCalculator m_characterLevelCalculator { get; protected set; }

        // ペットレベル計算クラス
        public PetLevelCalculator m_petLevelCalculator { get; protected set; }

        // パネルランキングボードクラス
        public DisplayBoard m_displayBoard { get; protected set; }

        // ショップデータ
        public ShopData m_shopData { get; protected set; }

        // イベントデータ
        public EventDatas m_eventData { get; protected set; }

        // 連續出席獎勵數據
        public AttendReward m_attendReward { get; protected set; }

        // 静的
        static ServerData m_instance;

        // コンストラクタ
        protected ServerData()
        {
            // Every holder is created with its parameterless constructor. This runs once, on the
            // first read of Instance.
            this.m_charactersData = new CharactersData();
            this.m_petsData = new PetsData();
            this.m_missionsData = new MissionsData();
            this.m_boostsData = new BoostsData();
            this.m_jewelrysData = new JewelrysData();
            this.m_userLevelCalculator = new UserLevelCalculator();
            this.m_characterLevelCalculator = new CharacterLevelCalculator();
            this.m_petLevelCalculator = new PetLevelCalculator();
            this.m_displayBoard = new DisplayBoard();
            this.m_shopData = new ShopData();
            this.m_eventData = new EventDatas();
            this.m_attendReward = new AttendReward();
        }



        /// <summary>
        /// 作成
        /// </summary>
        public void Create()
        {

        }


        /// <summary>
        /// 時間取得
        /// </summary>
        /// <returns></returns>
        public static DateTime GetTime()
        {
            // Local time plus the offset. For example, with m_differTime at one hour, a local
            // 10:00 reads as 11:00, and a negative offset moves the time back instead.
            return DateTime.Now + m_differTime;
        }


        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static ServerData Instance
        {
            get
            {
                // The instance is created on first use rather than when the type loads. The
                // constructor is protected, so only this class and its subclasses can make one.
                if (ServerData.m_instance == null)
                    ServerData.m_instance = new ServerData();

                return ServerData.m_instance;
            }
        }
    }
}
