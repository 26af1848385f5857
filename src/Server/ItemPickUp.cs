/*
 * Draws keys of type T at random from a weighted list in which each entry can have a limited
 * stock. Entries are added with Insert, and optional fallback keys with InsertOdd. Normalize can
 * rescale the probabilities so they sum to one. PickUp, ForcePickUp and PickUpIgnoreProbability
 * then draw and use up stock, until Reset restores each entry's starting count. All random draws
 * share the one Random created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    /// <summary>
    /// アイテム抽選クラス
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ItemPickUp<T> where T : IComparable
    {
        // アイテム
        public class Item
        {
            public T m_key;
            public double m_probability;
            /// <summary>
            /// m_maxCount is the starting stock that Reset copies back into m_count.
            /// </summary>
            public int m_maxCount;
            public int m_count;

            // コンストラクタ
            public Item(T key, double probability, int count)
            {
                this.m_key = key;
                this.m_probability = probability;
                this.m_maxCount = count;
                this.m_count = count;
            }


            /// <summary>
            /// リセット
            /// </summary>
            public void Reset() { this.m_count = this.m_maxCount; }


            /// <summary>
            /// カウント減らす
            /// </summary>
            public void DecreaseCount()
            {
                // Only an exact 0 stops the decrement. A count of -1 goes to -2, -3 and so on, so
                // such an entry never runs out.
                if (this.m_count == 0)
                    return;

                --this.m_count;
            }


            /// <summary>
            /// 確率を割る
            /// </summary>
            /// <param name="value"></param>
            public void DivideProbabiliry(double value) { this.m_probability /= value; }
        }


        // アイテムリスト
        protected List<Item> m_itemList;

        // あたりっぽいアイテムリスト
        protected List<Item> m_oddItemList;


        protected Random m_rand;



        // コンストラクタ
        public ItemPickUp()
        {
            this.m_itemList = new List<Item>();
            this.m_oddItemList = new List<Item>();
            this.m_rand = new Random();
        }


        /// <summary>
        /// アイテム追加
        /// </summary>
        /// <param name="key"></param>
        /// <param name="probability"></param>
        /// <param name="count"></param>
        public void Insert(T key, double probability, int count = -1)
        {
            // The default count of -1 makes the entry unlimited for PickUp and ForcePickUp.
            // PickUpIgnoreProbability adds such an entry to its stock zero times.
            this.m_itemList.Add(new Item(key, probability, count));
        }


        /// <summary>
        /// あたりっぽいアイテム追加
        /// </summary>
        /// <param name="key"></param>
        public void InsertOdd(T key)
        {
            // Fallback keys get probability 1 and count -1, but PickUp reads only their keys, and
            // Reset and Normalize do not touch this list.
            this.m_oddItemList.Add(new Item(key, 1, -1));
        }



        /// <summary>
        /// カウントリセット
        /// </summary>
        public void Reset()
        {
            foreach (var item in this.m_itemList)
            {
                item.Reset();
            }
        }


        /// <summary>
        /// 確率を100％に調整
        /// </summary>
        public void Normalize()
        {
            // Each probability is divided by the total. For example, weights 2 and 6 sum to 8 and
            // become 0.25 and 0.75. A total of zero turns them into NaN or infinity.
            double sum = 0;

            foreach (var item in this.m_itemList)
            {
                sum += item.m_probability;
            }

            foreach (var item in this.m_itemList)
            {
                item.DivideProbabiliry(sum);
            }
        }


        /// <summary>
        /// 抽選
        /// </summary>
        /// <returns></returns>
        public T PickUp()
        {
            // Up to 100 passes are made over the list. In each pass, every entry with stock gets
            // its own roll in list order, and the first roll below its probability wins. Earlier
            // entries are therefore favoured: with two entries at 0.5, the first wins a pass half
            // the time and the second only a quarter.
            for (int i = 0; i < 100; ++i)
            {
                foreach (var item in this.m_itemList)
                {
                    // 残り個数がないものは飛ばす
                    if (item.m_count == 0) continue;

                    double prob = this.m_rand.NextDouble();

                    if (prob < item.m_probability)
                    {
                        // 見つけた
                        item.DecreaseCount();
                        return item.m_key;
                    }
                }
            }
            // 特殊で回らなかった場合は残り個数のある一番後ろのitemを返す

            if (this.m_oddItemList.Count == 0)
            {
                // With no fallback keys, the last entry that still has stock is taken and used up.
                // If every count is 0, default(T) is returned.
                for (int i = this.m_itemList.Count - 1; i >= 0; --i)
                {
                    var last = this.m_itemList[i];
                    if (last.m_count == 0) continue;

                    last.DecreaseCount();
                    return last.m_key;
                }

                return default(T);
            }

            // ランダムに外れアイテムを持ってくる
            return this.m_oddItemList[this.m_rand.Next(this.m_oddItemList.Count)].m_key;
        }

        /// <summary>
        /// Uses up one unit of the first entry whose key compares equal to key. It returns false if
        /// nothing matches or that entry has no stock, and later entries with the same key are not
        /// tried.
        /// </summary>
        public bool ForcePickUp(T key)
        {
            foreach (var item in this.m_itemList)
            {
                if (item.m_key.CompareTo(key) != 0)
                    continue;

                if (item.m_count == 0)
                {
                    return false;
                }

                item.DecreaseCount();
                return true;

            }

            return false;
        }

        /// <summary>
        /// Draws by remaining stock alone, ignoring probabilities. Each key is listed once per unit
        /// of its count, so with A at 2 and B at 1 the stock is A, A, B, and A comes up two times
        /// in three.
        /// </summary>
        public T PickUpIgnoreProbability()
        {
            // ストック
            List<T> stock = new List<T>();
            foreach (var item in this.m_itemList)
            {
                for (int i = 0; i < item.m_count; ++i)
                {
                    stock.Add(item.m_key);
                }
            }

            // Reached when every count is 0 or negative, in which case default(T) is returned.
            if (stock.Count <= 0)
                return default(T);

            int rand = this.m_rand.Next(stock.Count);

            // 探す
            foreach (var item in this.m_itemList)
            {
                // The drawn key is used up on the first entry that compares equal to it.
                var key = stock[rand];
                if (key.CompareTo(item.m_key) != 0)
                    continue;

                // 見つけた
                item.DecreaseCount();
                return item.m_key;
            }

            return default(T);
        }

    }
}
