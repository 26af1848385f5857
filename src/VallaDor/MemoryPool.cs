using System.Collections.Generic;

namespace VallaDor
{
	/// <summary>
	/// A pool of reusable objects, safe across threads (the socket callbacks allocate and free).
	/// Alloc hands out a kept object or a new one; the caller initialises it. Free keeps up to
	/// maxFreeCount objects and leaves the rest to the garbage collector.
	/// </summary>
	public class MemoryPool<T> where T : class, new()
	{
		private Stack<T> m_freeList;
		private int m_maxFreeCount;

		// The third argument (callers pass 600000, a time in ms) is not needed by this pool.
		public MemoryPool(int initialCount, int maxFreeCount, int releaseTime)
		{
			m_maxFreeCount = maxFreeCount;
			m_freeList = new Stack<T>(initialCount);
			for (int i = 0; i < initialCount; ++i)
			{
				m_freeList.Push(new T());
			}
		}

		public T Alloc()
		{
			lock (m_freeList)
			{
				if (m_freeList.Count > 0)
				{
					return m_freeList.Pop();
				}
			}
			return new T();
		}

		public void Free(T item)
		{
			lock (m_freeList)
			{
				if (m_freeList.Count < m_maxFreeCount)
				{
					m_freeList.Push(item);
				}
			}
		}
	}
}
