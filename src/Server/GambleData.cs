using System;
using VallaDor;

namespace Server
{
    // =================================================================================
    // 도박에 대한 정보
    // =================================================================================
    public class GambleData : IPacketSerialize
    {
        public enum GambleStatus
        {
            Free = 0,
            Wait,
            Normal,
        }

        public enum GambleType
        {
            PresentNormal = 0,
            PresentPremium,

            Count,
        }

        /// <summary>
        /// The index is the GambleType. Normal waits 10 minutes and Premium waits 48 hours.
        /// </summary>
        public readonly TimeSpan[] GambleInternval = { new TimeSpan(0, 10, 0), new TimeSpan(48, 0, 0) };	//무료 슬롯 실행 간격 10분 48시간
        /// <summary>
        /// The index is the GambleType. Normal allows 3 plays and Premium allows 1.
        /// </summary>
        public readonly byte[] GamebleCountMax = { 3, 1 };

        private byte[] m_gambleCount = new byte[(int)GambleType.Count];		    // 오늘 도박 횟수
        private DateTime[] m_gambleDate = new DateTime[(int)GambleType.Count];	// 도박한 날짜
        /// <summary>
        /// Defaults to true for every type in Init and is not sent in packets.
        /// </summary>
        private bool[] m_gambleFirst = new bool[(int)GambleType.Count];		//slot처음 시작시 무료로 할 수 있으니 대기시간이 끝나기 전이라도 무료로 할 수 있어야 한다. 그래서 무료로 처음 하는경우는 예외 처리.

        public GambleData()
        {
            Init();
        }

        public void Init()
        {
            for (int i = 0; i < (int)GambleType.Count; ++i)
            {
                m_gambleCount[i] = 0;
            }
            // Puts the last play one full interval in the past, so the free Normal slot is ready
            // at once.
            m_gambleDate[(int)GambleType.PresentNormal] = DateTime.Now - GambleInternval[(int)GambleType.PresentNormal]; //무료 슬롯은 처음에 무료 해야함. 게임을 완료 하여 서버와 싱크가 맞기 전에 무료 슬롯을 음직일 수 있기 때문에 시간을 흐르지 않은 것을 간주하여 슬롯을 실행 할 수 있게 파악함.예외 처리.

            //슬롯 처음 시작시 무료로 할 수 있으니 대기시간이 끝나기 전이라도 무료로 할 수 있어야 할것 같아서 추가함.
            m_gambleDate[(int)GambleType.PresentPremium] = (DateTime.Now - new TimeSpan(47, 30, 0));
            for (int i = 0; i < (int)GambleType.Count; ++i)
            {
                m_gambleFirst[i] = true;
            }
        }

        public byte GetGambleRemainCount(GambleType type)
        {
            // The byte result wraps if the count goes over the maximum. For example, 4 plays
            // against a maximum of 3 gives 255.
            return (byte)(GamebleCountMax[(int)type] - m_gambleCount[(int)type]);
        }

        public TimeSpan GetGambleRemainTime(GambleType type)
        {
            //일반 슬롯일 경우
            if (type == GambleType.PresentNormal)
            {
                // Once the count is used up, Normal reports no waiting time and GetGambleStatus
                // returns Normal instead.
                if (GetGambleRemainCount(type) > 0)
                {
                    //서버시간만 사용 하여 정확한 대기시간 출력을 한다.
                    return GambleInternval[(int)type] - (ServerData.GetTime() - m_gambleDate[(int)type]);
                }
                return TimeSpan.Zero;
            }
            //기타
            return GambleInternval[(int)type] - (ServerData.GetTime() - m_gambleDate[(int)type]);
        }


        public GambleStatus GetGambleStatus(GambleType type)
        {
            //무료 슬롯일 경우 슬롯이 조건만 되면 무조건 무료로 작동할 수 있어야 한다.
            if (type == GambleType.PresentNormal)
            {
                if (GetGambleRemainCount(type) <= 0)
                {
                    return GambleStatus.Normal;
                }
                else if (GetGambleRemainTime(type) <= TimeSpan.Zero)
                {
                    return GambleStatus.Free;
                }
                else
                {
                    return GambleStatus.Wait;
                }
            }

            //기타 상태 
            if (GetGambleRemainTime(type) <= TimeSpan.Zero)
            {
                return GambleStatus.Free;
            }
            else
            {
                return GambleStatus.Wait;
            }
        }

        /// <summary>
        /// All counts are written first, then all dates, and ReadFromPacket reads them in the same
        /// layout.
        /// </summary>
        public void WriteToPacket(SendPacket packet)
        {
            for (int i = 0; i < (int)GambleType.Count; ++i)
            {
                packet.Write(m_gambleCount[i]);
            }
            for (int i = 0; i < (int)GambleType.Count; ++i)
            {
                packet.Write(m_gambleDate[i]);
            }
        }

        public void ReadFromPacket(ReceivePacket packet)
        {
            for (int i = 0; i < (int)GambleType.Count; ++i)
            {
                m_gambleCount[i] = packet.ReadByte();
            }
            for (int i = 0; i < (int)GambleType.Count; ++i)
            {
                m_gambleDate[i] = packet.ReadDateTime();
            }
        }
    }
}
