/*
 * Describes one reward as a Type, a subtype and a count. Typed setters each overwrite all three
 * fields under a per-object lock. Typed getters return zero or false unless the stored Type
 * matches the one asked for. Static factories build a new PresentInfo and fill it through those
 * setters from rolls made with Randomize, yielding game-result coins and normal or premium
 * present-box contents. GetIconIndex maps the Type to an icon number. WriteToPacket and
 * ReadFromPacket carry the reward as a type byte followed by the subtype and the count.
 */
using System;
using VallaDor;


namespace Server
{
    /// <summary>
    /// プレゼント情報クラス
    /// </summary>
    public class PresentInfo : IPacketSerialize
    {
        // プレゼント受け取りタイプ挙動
        public enum PresentType
        {
            MissionReward,      // ミッション報酬
            PresentBox,         // プレゼントボックス
            CashBonus,          // キャッシングボーナス
            CashMonth,          // 課金ボーナス
            CashReward,         // 報酬
            Mail,               // メールボックス
            Event,              // イベントメール
            Attend,             // 出席メール

        }

        // プレゼント種類
        public enum Type : byte
        {
            /// <summary>
            /// Type is sent and stored as its byte value, so inserting or reordering members
            /// changes how existing packets and SetRaw bytes are read.
            /// </summary>
            None,           // なし
            Coin,           // コイン
            Heart,          // ハート
            Cash,           // キャッシュ
            PresentPoint,   // プレゼントポイント
            Boost,          // ブースト
            Character,      // キャラクター
            Pet,            // ペット
            Jewelry,        // アクセサリー
            OpenCharacter,  // 開放キャラクター
            PetGamble,      // ペットガチャ
            JewelryGamble,  // アクセサリーガチャ
        }

        /// <summary>
        /// Lock object taken by the typed setters, Init, the argument constructor and both packet
        /// methods. The getters and SetRaw read and write the fields without taking it.
        /// </summary>
        object m_asyncObject;

        // コンストラクタ
        public PresentInfo()
        {
            // The lock object must exist before Init, because Init locks on it.
            this.m_asyncObject = new object();
            this.Init();
        }

        // コンストラクタ
        public PresentInfo(Type type, int subType, int count)
        {
            // This constructor sets the three fields directly instead of calling Init.
            this.m_asyncObject = new object();
            lock (this.m_asyncObject)
            {
                this.m_type = type;
                this.m_subType = subType;
                this.m_count = count;
            }
        }

        /// <summary>
        /// 種類
        /// </summary>
        public Type m_type { get; protected set; }


        /// <summary>
        /// サブタイプ
        /// </summary>
        public int m_subType { get; protected set; }


        /// <summary>
        /// 個数
        /// </summary>
        public int m_count { get; protected set; }


        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            // Returns the reward to Type.None with zero subtype and count, the state in which
            // GetIconIndex gives -1.
            lock (this.m_asyncObject)
            {
                this.m_type = Type.None;
                this.m_subType = 0;
                this.m_count = 0;
            }
        }


        /// <summary>
        /// 直接書き込み
        /// </summary>
        /// <param name="type"></param>
        /// <param name="subType"></param>
        /// <param name="count"></param>
        public void SetRaw(byte type, int subType, int count)
        {
            // The byte is cast straight to Type, so a value outside the enum is kept as an unnamed
            // Type, and then every typed getter returns zero or false.
            this.m_type = (PresentInfo.Type)type;
            this.m_subType = subType;
            this.m_count = count;
        }


        /// <summary>
        /// コイン取得
        /// </summary>
        /// <returns></returns>
        public int GetCoin()
        {
            // The Coin, Heart, Cash and PresentPoint getters return 0 for any other Type, so a
            // result of 0 does not tell a zero-amount reward apart from a different kind of
            // reward.
            if (this.m_type != Type.Coin)
                return 0;
            return this.m_count;
        }


        /// <summary>
        /// コイン設定
        /// </summary>
        /// <param name="coin"></param>
        public void SetCoin(int coin)
        {
            lock (this.m_asyncObject)
            {
                // Each setter replaces the whole reward, so a PresentInfo holds only one kind of
                // reward at a time. For plain currencies the subtype is cleared to 0.
                this.m_type = Type.Coin;
                this.m_subType = 0;
                this.m_count = coin;
            }
        }

        /// <summary>
        /// ハート取得
        /// </summary>
        /// <returns></returns>
        public int GetHeart()
        {
            if (this.m_type != Type.Heart)
                return 0;
            return this.m_count;
        }


        /// <summary>
        /// ハート設定
        /// </summary>
        /// <param name="heart"></param>
        public void SetHeart(int heart)
        {
            lock (this.m_asyncObject)
            {
                this.m_type = Type.Heart;
                this.m_subType = 0;
                this.m_count = heart;
            }
        }


        /// <summary>
        /// キャッシュ取得
        /// </summary>
        /// <returns></returns>
        public int GetCash()
        {
            if (this.m_type != Type.Cash)
                return 0;
            return this.m_count;
        }


        /// <summary>
        /// キャッシュ設定
        /// </summary>
        /// <param name="cash"></param>
        public void SetCash(int cash)
        {
            lock (this.m_asyncObject)
            {
                this.m_type = Type.Cash;
                this.m_subType = 0;
                this.m_count = cash;
            }
        }


        /// <summary>
        /// プレゼントポイント取得
        /// </summary>
        /// <returns></returns>
        public int GetPresentPoint()
        {
            if (this.m_type != Type.PresentPoint)
                return 0;
            return this.m_count;
        }


        /// <summary>
        /// プレゼントポイント設定
        /// </summary>
        /// <param name="presentPoint"></param>
        public void SetPresentPoint(int presentPoint)
        {
            lock (this.m_asyncObject)
            {
                this.m_type = Type.PresentPoint;
                this.m_subType = 0;
                this.m_count = presentPoint;
            }
        }


        /// <summary>
        /// ブースト取得
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool GetBoost(out short id, out short count)
        {
            if (this.m_type != Type.Boost)
            {
                id = 0;
                count = 0;
                return false;
            }
            // Subtype and count are narrowed from int to short. Values set through SetBoost always
            // fit, but SetRaw or ReadFromPacket can store values that do not fit a short.
            id = (short)this.m_subType;
            count = (short)this.m_count;
            return true;
        }


        /// <summary>
        /// ブースト設定
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        public void SetBoost(short id, short count)
        {
            lock (this.m_asyncObject)
            {
                this.m_type = Type.Boost;
                // The id becomes the subtype and the count becomes the count, the same layout
                // GetBoost unpacks.
                this.m_subType = id;
                this.m_count = count;
            }
        }


        /// <summary>
        /// キャラクター取得
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool GetCharacter(out short id, out short count)
        {
            // Follows the GetBoost pattern: false and both outputs 0 unless the Type is Character.
            if (this.m_type != Type.Character)
            {
                id = 0;
                count = 0;
                return false;
            }
            id = (short)this.m_subType;
            count = (short)this.m_count;
            return true;
        }


        /// <summary>
        /// キャラクター設定
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        public void SetCharacter(short id, short count)
        {
            lock (this.m_asyncObject)
            {
                this.m_type = Type.Character;
                this.m_subType = id;
                this.m_count = count;
            }
        }


        /// <summary>
        /// ペット取得
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool GetPet(out short id, out short count)
        {
            // Same pattern for Type.Pet, again returning the subtype as the id.
            if (this.m_type != Type.Pet)
            {
                id = 0;
                count = 0;
                return false;
            }
            id = (short)this.m_subType;
            count = (short)this.m_count;
            return true;
        }


        /// <summary>
        /// ペット設定
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        public void SetPet(short id, short count)
        {
            lock (this.m_asyncObject)
            {
                this.m_type = Type.Pet;
                this.m_subType = id;
                this.m_count = count;
            }
        }

        /// <summary>
        /// アクセサリー取得
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool GetJewelry(out short id, out short count)
        {
            // Same pattern for Type.Jewelry.
            if (this.m_type != Type.Jewelry)
            {
                id = 0;
                count = 0;
                return false;
            }
            id = (short)this.m_subType;
            count = (short)this.m_count;
            return true;
        }


        /// <summary>
        /// アクセサリー設定
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        public void SetJewelry(short id, short count)
        {
            lock (this.m_asyncObject)
            {
                this.m_type = Type.Jewelry;
                this.m_subType = id;
                this.m_count = count;
            }
        }


        /// <summary>
        /// 開放キャラクター取得
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool GetOpenCharacter(out short id, out short count)
        {
            // Same pattern for Type.OpenCharacter.
            if (this.m_type != Type.OpenCharacter)
            {
                id = 0;
                count = 0;
                return false;
            }
            id = (short)this.m_subType;
            count = (short)this.m_count;
            return true;
        }


        /// <summary>
        /// 開放キャラクター設定
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        public void SetOpenCharacter(short id, short count)
        {
            lock (this.m_asyncObject)
            {
                this.m_type = Type.OpenCharacter;
                this.m_subType = id;
                this.m_count = count;
            }
        }



        /// <summary>
        /// ペットガチャ取得
        /// </summary>
        /// <returns></returns>

        public bool GetPetGamble(out short type)
        {
            if (this.m_type != Type.PetGamble)
            {
                type = 0;
                return false;
            }
            // A gamble reward keeps only its kind in the subtype, and no count is returned.
            type = (short)this.m_subType;
            return true;
        }


        /// <summary>
        /// ペットガチャ設定
        /// </summary>
        /// <returns></returns>
        public void SetPetGamble(short type)
        {
            lock (this.m_asyncObject)
            {
                this.m_type = Type.PetGamble;
                this.m_subType = type;
                // The count is fixed at 1 for every pet gamble reward.
                this.m_count = 1;
            }
        }
        /// <summary>
        /// Mirrors GetPetGamble for Type.JewelryGamble.
        /// </summary>
        public bool GetJewelryGamble(out short type)
        {
            if (this.m_type != Type.JewelryGamble)
            {
                type = 0;
                return false;
            }
            type = (short)this.m_subType;
            return true;
        }
        public void SetJewelryGamble(short type)
        {
            lock (this.m_asyncObject)
            {
                // The count is fixed at 1 here too, matching SetPetGamble.
                this.m_type = Type.JewelryGamble;
                this.m_subType = type;
                this.m_count = 1;
            }
        }


        /// <summary>
        /// ゲーム結果プレゼント取得
        /// </summary>
        /// <returns></returns>
        public static PresentInfo GetGameResultPresent()
        {
            // The result is always a coin reward. Only the amount depends on the rolls.
            PresentInfo present = new PresentInfo();

            {
                // Each else-if draws a new RandomRange value, so a later tier is tried only after
                // every earlier roll missed its threshold. The 500-coin result comes when all five
                // rolls miss.
                if (Randomize.RandomRange(0, 100) < 3)
                {
                    present.SetCoin(10000);
                }
                else if (Randomize.RandomRange(0, 100) < 3)
                {
                    present.SetCoin(5000);
                }
                else if (Randomize.RandomRange(0, 100) < 5)
                {
                    present.SetCoin(2000);
                }
                else if (Randomize.RandomRange(0, 100) < 10)
                {
                    present.SetCoin(1500);
                }
                else if (Randomize.RandomRange(0, 100) < 20)
                {
                    present.SetCoin(1000);
                }
                else
                {
                    present.SetCoin(500);
                }
            }

            return present;
        }


        /// <summary>
        /// 通常プレゼントボックス
        /// </summary>
        /// <returns></returns>
        public static PresentInfo GetNormalPresentBox()
        {

            // Starts at Type.None, so a switch value that matches no case leaves the reward empty.
            // Each switch below therefore relies on RandomRange returning only values that have a
            // case.
            PresentInfo present = new PresentInfo();


            // Each branch test draws a fresh RandomDouble. The boost branch is reached only when
            // this first draw missed 0.04 and a second draw falls below 0.16.
            if (Randomize.RandomDouble() < 0.04)
            {
                int prob = Randomize.RandomRange(0,4);
                switch(prob)
                {
                    case 0:
                        // ＝ペット＝
                        present.SetPetGamble(0);
                        break;
                    case 1:
                        // ＝アクセサリー＝
                        present.SetJewelryGamble(0);
                        break;
                    case 2:
                        // ＝コイン＝
                        present.SetCoin(2000);
                        break;
                    case 3:
                        // ＝キャッシュ＝
                        present.SetCash(1);
                        break;
                }
            }
            else if (Randomize.RandomDouble() < 0.16)
            {
                // ＝ブースト＝
                // 16%
                int prob = Randomize.RandomRange(0,7);
                switch (prob)
                {
                    case 0:
                        // 経験値２倍
                        present.SetBoost(101, 1);
                        break;
                    case 1:
                        // コイン倍数(所持コイン) 2倍
                        present.SetBoost(100, 1);
                        break;
                    case 2:
                        // ４マスジャンプ
                        present.SetBoost(0, 1);
                        break;
                    case 3:
                        // ５マスジャンプ
                        present.SetBoost(1, 1);
                        break;
                    case 4:
                        // 地形歩行
                        present.SetBoost(2, 1);
                        break;
                    case 5:
                        // 反射
                        present.SetBoost(4, 1);
                        break;
                    case 6:
                        // トレジャー
                        present.SetBoost(5, 1);
                        break;
                }
            }
            else
            {
                // ＝コイン＝
                // 80%
                int prob = Randomize.RandomRange(0,3);
                switch (prob)
                {
                    case 0:
                        // Cases 0 and 1 both give 1500, so 1500 comes up for two of the three
                        // values and 2000 for one.
                        present.SetCoin(1500);
                        break;
                    case 1:
                        present.SetCoin(1500);
                        break;
                    case 2:
                        present.SetCoin(2000);
                        break;
                }
            }
            return present;
        }

        /// <summary>
        /// プレミアムプレゼントボックス
        /// </summary>
        /// <returns></returns>
        public static PresentInfo GetPremiumPresentBox(bool firstGamble = false)
        {
            PresentInfo present = new PresentInfo();

            // The first-gamble path skips every roll and returns one character id from the fixed
            // list, with a count of 0.
            if(firstGamble)
            {
                short[] characterType = { 2, 3, 5, 6, 7 };
                present.SetCharacter(characterType[Randomize.RandomRange(0,characterType.Length)], 0);
                return present;
            }

            // Thresholds are tested top to bottom with a fresh RandomDouble each time, so each
            // tier is reached only after all earlier draws missed. The final coin branch takes
            // whatever is left.
            if (Randomize.RandomDouble() < 0.0025)
            {
                int prob = Randomize.RandomRange(0,2);
                switch(prob)
                {
                    case 0:
                        // ＝コイン＝
                        present.SetCoin(10000);
                        break;
                    case 1:
                        // ＝キャッシュ＝
                        present.SetCash(10);
                        break;
                }
            }
            else if (Randomize.RandomDouble() < 0.005)
            {
                // ＝キャッシュ＝
                present.SetCash(5);

            }
            else if (Randomize.RandomDouble() < 0.02)
            {
                // The pet and jewelry gamble rewards each get one of the two cases.
                int prob = Randomize.RandomRange(0,2);
                switch(prob)
                {
                    case 0:
                        // ＝ペット＝
                        present.SetPetGamble(0);
                        break;
                    case 1:
                        // ＝アクセサリー＝
                        present.SetJewelryGamble(0);
                        break;
                }
            }
            else if (Randomize.RandomDouble() < 0.14)
            {
                // ＝ブースト＝
                // 14%
                int prob = Randomize.RandomRange(0,7);
                switch (prob)
                {
                    case 0:
                        // 経験値２倍
                        present.SetBoost(101, 1);
                        break;
                    case 1:
                        // コイン倍数(所持コイン) 2倍
                        present.SetBoost(100, 1);
                        break;
                    case 2:
                        // ４マスジャンプ
                        present.SetBoost(0, 1);
                        break;
                    case 3:
                        // ５マスジャンプ
                        present.SetBoost(1, 1);
                        break;
                    case 4:
                        // 地形歩行
                        present.SetBoost(2, 1);
                        break;
                    case 5:
                        // 反射
                        present.SetBoost(4, 1);
                        break;
                    case 6:
                        // トレジャー
                        present.SetBoost(5, 1);
                        break;
                }
            }
            else
            {
                // ＝コイン＝
                // 80%
                int prob = Randomize.RandomRange(0,3);
                switch (prob)
                {
                    case 0:
                        // Each of the three coin amounts has its own case, unlike the normal box
                        // where 1500 appears twice.
                        present.SetCoin(2500);
                        break;
                    case 1:
                        present.SetCoin(3000);
                        break;
                    case 2:
                        present.SetCoin(5000);
                        break;
                }
            }
            return present;
        }

        /// <summary>
        /// アイコン画像番号取得
        /// </summary>
        /// <returns></returns>
        public int GetIconIndex()
        {
            // Each icon number is one less than the Type's byte value, from Coin at 0 to
            // JewelryGamble at 10. None and any unnamed value give -1.
            switch (this.m_type)
            {
                case Type.Coin: return 0;
                case Type.Heart: return 1;
                case Type.Cash: return 2;
                case Type.PresentPoint: return 3;
                case Type.Boost: return 4;
                case Type.Character: return 5;
                case Type.Pet: return 6;
                case Type.Jewelry: return 7;
                case Type.OpenCharacter: return 8;
                case Type.PetGamble: return 9;
                case Type.JewelryGamble: return 10;
                default: return -1;
            }
        }


        /// <summary>
        /// 書き込み
        /// </summary>
        /// <param name="packet"></param>
        public void WriteToPacket(SendPacket packet)
        {
            // The type goes out as one byte, then the subtype and the count as ints, in the order
            // ReadFromPacket reads them.
            lock (this.m_asyncObject)
            {
                packet.Write((byte)this.m_type);
                packet.Write(this.m_subType);
                packet.Write(this.m_count);
            }
        }


        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="packet"></param>
        public void ReadFromPacket(ReceivePacket packet)
        {
            lock (this.m_asyncObject)
            {
                // The byte is cast with no range check, as in SetRaw.
                this.m_type = (Type)packet.ReadByte();
                this.m_subType = packet.ReadInt32();
                this.m_count = packet.ReadInt32();
            }
        }
    }
}
