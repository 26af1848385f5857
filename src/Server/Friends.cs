/*
 * Keeps a player's friend list together with three side lists (recommended players, players found
 * by shaking, and one searched player), guarded by one lock object. Lookups scan the lists
 * linearly by guid or id. RefreshWeeklyRank sorts the friend list by weekly points and hands out
 * tie-aware ranks, and GetUpperRankFriendInfo walks the list in its current order to find the
 * friend just above a score. The friend list crosses the network in pages of at most 50 through
 * Write and Read, which share an offset and a reset flag; the side lists are replaced whole by
 * their own read methods.
 */
using System;
using System.Collections.Generic;
using VallaDor;
using Server.MasterTable;

namespace Server
{
    // =================================================================================
    // 친구들을 가지는 클래스
    // =================================================================================
    public class Friends
    {
        #region 상수
        /// <summary>
        /// IsFriendFull compares against this value, so a list of 200 entries counts as full.
        /// </summary>
        public const int FriendCountMax = 200;
        #endregion

        private object m_asyncObject;

        #region 퍼블릭 변수
        public List<FriendInfo> m_friendList { get; protected set; }								// 랭킹 정보 Get
        public List<FriendInfo> m_friendRecommand { get; protected set; }					        // 이 친구 어때요? 정보 Get
        public List<FriendInfo> m_friendShake { get; protected set; }								// 흔들어서 친구 추가정보 Get
        /// <summary>
        /// Allocated once in the constructor and refilled in place by SearchRead and Init, so a
        /// reference taken earlier keeps seeing the current search result.
        /// </summary>
        public FriendInfo m_friendSearch { get; protected set; }						            // Search정보 Get

        public bool IsFriendFull
        {
            get
            {
                lock (m_asyncObject)
                {
                    return m_friendList.Count >= FriendCountMax;
                }
            }
        }
        #endregion

        #region 퍼블릭 메서드

        public Friends()
        {
            m_asyncObject = new object();
            m_friendList = new List<FriendInfo>(100);
            m_friendRecommand = new List<FriendInfo>(8);
            m_friendShake = new List<FriendInfo>();
            //소켓 연결이 끊겼을 때 기존 s_friendSearch이 null이 되어서 문제가 생기기에 new를 써주는 이유를 모르겠음.
            m_friendSearch = new FriendInfo();
            m_friendSearch.Init();
        }

        public void Init()
        {
            lock (m_asyncObject)
            {
                m_friendList.Clear();
                m_friendRecommand.Clear();
                m_friendShake.Clear();
                m_friendSearch.Init();
            }
        }
        /// <summary>
        /// Linear scan of the friend list; returns the first entry with this guid, or null when
        /// none matches.
        /// </summary>
        public FriendInfo GetFriendInfo(Guid guid)
        {
            lock (m_asyncObject)
            {
                for (int i = 0; i < m_friendList.Count; ++i)
                {
                    if (m_friendList[i].m_guid == guid)
                    {
                        return m_friendList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan keyed on m_id, using string equality, which is ordinal and case-sensitive.
        /// </summary>
        public FriendInfo GetFriendInfo(string userID)
        {
            lock (m_asyncObject)
            {
                for (int i = 0; i < m_friendList.Count; ++i)
                {
                    if ((m_friendList[i].m_id == userID))
                    {
                        return m_friendList[i];
                    }
                }
            }
            return null;
        }

        public FriendInfo GetRecommandFriend(Guid friendGuid)
        {
            lock (m_asyncObject)
            {
                for (int i = 0; i < m_friendRecommand.Count; ++i)
                {
                    if (m_friendRecommand[i].m_guid == friendGuid)
                    {
                        return m_friendRecommand[i];
                    }
                }
            }
            return null;
        }

        public FriendInfo GetShakeFriend(Guid friendGuid)
        {
            lock (m_asyncObject)
            {
                for (int i = 0; i < m_friendShake.Count; ++i)
                {
                    if (m_friendShake[i].m_guid == friendGuid)
                    {
                        return m_friendShake[i];
                    }
                }
            }
            return null;
        }

        public void FriendShakeClear()
        {
            lock (m_asyncObject)
            {
                m_friendShake.Clear();
            }
        }

        public int GetFriendCount()
        {
            lock (m_asyncObject)
            {
                return m_friendList.Count;
            }
        }

        public FriendInfo GetFriendRandom()
        {
            lock (m_asyncObject)
            {
                // The index comes from Randomize.RandomRange(0, Count), so the list must be
                // non-empty and the result must stay below Count for the lookup to succeed.
                return m_friendList[Randomize.RandomRange(0, m_friendList.Count)];
            }
        }

        // 친구 랭킹보드를 빌드하기전에 계산한 내 게임포인트 랭킹리스트
        // 과거 버전에선 게임윈 승점을 사용했지만 신버전에선 게임포인트도 사용을 하기엔 비슷하단 느낌이 들어서
        // 일단 게임포인트로 교체 하지만 배점 시스템이 내려가면 다시 계산해야하는 상황이 도래할 수 있음.
        // 그렇므로 g_serverData.m_basic.RatingPoint[i] 이 값은 건들지 말 것.
        public FriendInfo GetUpperRankFriendInfo(int myPoint, out int gapGamePoint)
        {
            // Walks the list in its current order, remembering each friend whose best points
            // exceed myPoint, and stops at the first one that does not, returning the last
            // remembered friend and the gap. With best points 900, 700, 400 and myPoint 500 it
            // returns the 700 friend and a gap of 200; if the first friend is not above myPoint it
            // returns null with a gap of 0.
            gapGamePoint = 0;

            lock (m_asyncObject)
            {
                FriendInfo upperRankFriend = null;
                for (int i = 0; i < m_friendList.Count; ++i)
                {
                    if (m_friendList[i].m_bestGamePoint > myPoint)
                    {
                        upperRankFriend = m_friendList[i];
                    }
                    else
                    {
                        if (upperRankFriend != null)
                        {
                            gapGamePoint = upperRankFriend.m_bestGamePoint - myPoint;
                        }
                        return upperRankFriend;
                    }
                }
                // Reached when every friend is above myPoint, so the last entry is the closest one
                // above; on an empty list the result stays null.
                if (upperRankFriend != null)
                {
                    gapGamePoint = upperRankFriend.m_bestGamePoint - myPoint;
                }
                return upperRankFriend;
            }
        }

        /// <summary>
        /// Orders by weekly points from highest to lowest; equal points compare as 0.
        /// </summary>
        static int CompareWeeklyRank(UserInfo x, UserInfo y)
        {
            if (x.m_weekGamePoint == y.m_weekGamePoint)
            {
                return 0;
            }
            else if (x.m_weekGamePoint > y.m_weekGamePoint)
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Orders by last week's points from highest to lowest, and on equal points puts the higher
        /// level first.
        /// </summary>
        static int CompareLastWeeklyRank(UserInfo x, UserInfo y)
        {
            if (x.m_lastWeekGamePoint == y.m_lastWeekGamePoint)
            {
                if (x.m_level == y.m_level)
                {
                    return 0;
                }
                else if (x.m_level > y.m_level)
                {
                    return -1;
                }
                return 1;
            }
            else if (x.m_lastWeekGamePoint > y.m_lastWeekGamePoint)
            {
                return -1;
            }
            return 1;
        }

        public void RefreshWeeklyRank(UserInfo userInfo)
        {
            lock (m_asyncObject)
            {
                // The copy lets the caller's own UserInfo be ranked among the friends without
                // adding it to m_friendList.
                List<UserInfo> friendList = new List<UserInfo>(m_friendList.Count);
                foreach (FriendInfo friend in m_friendList)
                {
                    friendList.Add(friend);
                }
                friendList.Add(userInfo);
                friendList.Sort(CompareWeeklyRank);
                // Sorting the stored list too keeps its order matching the ranking; List.Sort is
                // unstable, so friends with equal points may change places.
                m_friendList.Sort(CompareWeeklyRank);

                // Ranks follow position with shared ties: points 300, 300, 200 give ranks 1, 1, 3,
                // since rank advances for every entry while sameRank holds the rank of the first
                // entry in a tie.
                int rank = 1;
                int sameRank = 1;
                long lastPoint = -1;
                foreach (UserInfo friendInfo in friendList)
                {
                    if (friendInfo.m_weekGamePoint == lastPoint)
                    {
                        friendInfo.SetWeeklyRank(sameRank);
                    }
                    else
                    {
                        lastPoint = friendInfo.m_weekGamePoint;
                        friendInfo.SetWeeklyRank(rank);
                        sameRank = rank;
                    }
                    ++rank;
                }
            }
        }

        public bool Write(SendPacket packet, ref int friendOffset)
        {
            lock (m_asyncObject)
            {
                int totalCnt = m_friendList.Count;
                // Entries still to send, capped at 50 per packet; with 120 friends and an offset
                // of 100 this is 20.
                int sendCnt = totalCnt - friendOffset;
                if (sendCnt > 50)
                {
                    sendCnt = 50;
                }
                packet.Write((ushort)totalCnt);
                packet.Write((ushort)sendCnt);
                // The flag is true only for the first page, which tells Read to clear its list
                // before appending.
                if (friendOffset == 0)
                {
                    packet.Write(true);
                }
                else
                {
                    packet.Write(false);
                }
                // Nothing left to send: the header is still written, the offset stays unchanged
                // and the caller is told to stop.
                if (sendCnt <= 0)
                {
                    return false;
                }
                int i;
                int lastCnt = friendOffset + 50;
                if (lastCnt > totalCnt)
                {
                    lastCnt = totalCnt;
                }
                for (i = friendOffset; i < lastCnt; ++i)
                {
                    m_friendList[i].WriteToPacket(packet);
                }

                // Advances the caller's offset past the entries just written; with 120 friends,
                // calls return true at offsets 50 and 100, then false at 120.
                friendOffset = i;
                if (totalCnt == i)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Mirrors Write: reads the total and page counts and the first-page flag, then appends
        /// that many entries; the total is read so the following fields line up.
        /// </summary>
        public void Read(ReceivePacket packet)
        {
            int totlaCnt = (int)packet.ReadUInt16();
            int sendCnt = (int)packet.ReadUInt16();
            bool isInitialize = packet.ReadBoolean();
            lock (m_asyncObject)
            {
                if (isInitialize == true)
                {
                    m_friendList.Clear();
                }
                for (int i = 0; i < sendCnt; ++i)
                {
                    FriendInfo friendInfo = new FriendInfo();
                    friendInfo.ReadFromPacket(packet);
                    m_friendList.Add(friendInfo);
                }

                // Drops recommended entries that are now friends; the break right after Remove
                // ends the inner enumeration before the modified list would be enumerated again,
                // which would otherwise throw.
                foreach (FriendInfo friend in m_friendList)
                {
                    foreach (FriendInfo recommandFriend in m_friendRecommand)
                    {
                        if (friend.m_guid == recommandFriend.m_guid)
                        {
                            m_friendRecommand.Remove(recommandFriend);
                            break;
                        }
                    }
                }
            }
        }

        public void RecommandWrite(SendPacket packet)
        {
            packet.Write((ushort)m_friendRecommand.Count);
            foreach (FriendInfo friendInfo in m_friendRecommand)
            {
                packet.Write(friendInfo);
            }
        }

        public void RecommandRead(ReceivePacket packet)
        {
            // The list is replaced, not merged: earlier entries are discarded before the count is
            // read.
            m_friendRecommand.Clear();
            int cnt = (int)packet.ReadUInt16();
            for (int i = 0; i < cnt; ++i)
            {
                FriendInfo friendInfo = new FriendInfo();
                friendInfo.ReadFromPacket(packet);
                m_friendRecommand.Add(friendInfo);
            }
        }

        public void SearchWrite(SendPacket packet)
        {
            packet.Write(m_friendSearch);
        }

        /// <summary>
        /// Overwrites the existing search entry's fields rather than creating a new one.
        /// </summary>
        public void SearchRead(ReceivePacket packet)
        {
            m_friendSearch.ReadFromPacket(packet);
        }

        public void ShakeWrite(SendPacket packet)
        {
            packet.Write((ushort)m_friendShake.Count);
            foreach (FriendInfo friendInfo in m_friendShake)
            {
                packet.Write(friendInfo);
            }
        }

        public void ShakeRead(ReceivePacket packet)
        {
            m_friendShake.Clear();
            int cnt = (int)packet.ReadUInt16();
            for (int i = 0; i < cnt; ++i)
            {
                FriendInfo friendInfo = new FriendInfo();
                friendInfo.ReadFromPacket(packet);
                m_friendShake.Add(friendInfo);
            }
        }
        #endregion
    }
}
