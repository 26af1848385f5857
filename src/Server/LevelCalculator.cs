using System.Collections.Generic;

namespace Server
{
	public abstract class LevelCalculator
	{
		/// <summary>
		/// Index is the level; entries 0 and 1 are 0, so the list holds GetMaxLevel() + 1 values.
		/// </summary>
		private List<long> m_experiencePerLevel;					// Cache of user's experience. The index is 'User's Level'

		// 최고 레벨
		protected abstract int GetMaxLevel();

		// 레벨 당 필요 경험치
		protected abstract long GenerateExperienceFromLevel(int level);

		// 경험치 -> 레벨 변환
		public int GetLevelFromExperience(long experience)
		{
			// 0~9 까지 구간에서 양쪽 사이에 값이 있는지 확인
			for (int i = 1; i <= GetMaxLevel(); ++i)
			{
				// 첫번째로 발견한 놈을 리턴
				if (experience < m_experiencePerLevel[i])
				{
					return i - 1;
				}
			}

			// 없으면 최고 레벨 리턴
			return GetMaxLevel();
		}

		// 프로필 초기 생성시 경험치 구할 때 쓰는 함수 (레벨 -> 경험치 변환)
		public long GetExperienceFromLevel(int level)
		{
			// Out-of-range levels give 0 rather than throwing.
			if (level < 0 || level > GetMaxLevel())
			{
				return 0;
			}

			return m_experiencePerLevel[level];
		}

		protected LevelCalculator()
		{
			// 레벨 -> 경험치로 구한 값을 캐싱
			GenerateLevelFromExperience();
		}

		public void Create()
		{
			
		}

		// 0~ 최고 레벨까지 필요 경험치 미리 계산
		public void GenerateLevelFromExperience()
		{
			if (m_experiencePerLevel != null)
				return;

			m_experiencePerLevel = new List<long>(GetMaxLevel() + 1);			// index 가 레벨, value 가 해당 레벨 마다 필요한 경험치

			for (int i = 0; i <= GetMaxLevel(); ++i)
			{
				if (i < 2)
				{
					m_experiencePerLevel.Add(0);		// 1레벨과 0레벨의 경험치는 무조건 0
				}
				else
				{
					m_experiencePerLevel.Add(GenerateExperienceFromLevel(i));
				}
			}
		}

		public long GetMaxExperience()
		{
			return GetExperienceFromLevel(GetMaxLevel());
		}

		public float GetExperiencePersent(int experience)
		{
			float persent = 0.0f;

			for (int i = 0; i < m_experiencePerLevel.Count; ++i)
			{
				if (experience < m_experiencePerLevel[i])
				{
					// Index 0 can never match, because no experience below 0 is expected; a
					// negative value would read index -1.
					long expMax = (m_experiencePerLevel[i] - m_experiencePerLevel[i - 1]);

					// Guards division by zero between equal thresholds.
					if (expMax == 0)
					{
						expMax = 1;
					}

					persent = (float)(experience - m_experiencePerLevel[i - 1]) / (float)expMax;
					break;
				}
			}

			return persent;
		}

		public float GetLevelUpNeedExp(int level, float exp)
		{
			return GetExperienceFromLevel(level) - exp;
		}
	}
}
