/*
 * Keeps a user's mail in insertion order, with new mail appended at the end, and puts only the
 * first 100 in list order into a packet. Init returns every mail to the MailInfo pool before
 * clearing the list, and ReadFromPacket calls Init first and then rebuilds the list from pooled
 * instances, so mails in the list are owned by it until removed.
 */
using System;
using System.Collections.Generic;
using VallaDor;

namespace Server
{
	/// <summary>
	/// 쪽지 (DB에 저장된다)
	/// </summary>
	public class Mails : IPacketSerialize
	{
		#region 멤버 변수

		private object m_asyncObject;

		public const int m_maxMailCount = 200;				// 최대 메일 갯수
		public const int m_maxClientMailCount = 100;		// 클라이언트 메일 갯수
		public LinkedList<MailInfo> m_mailList	{ get; protected set; }

		#endregion

		public Mails()
		{
			m_asyncObject = new object();

			m_mailList = new LinkedList<MailInfo>();
		}

		public void Init()
		{
			lock (m_asyncObject)
			{
				foreach (MailInfo mail in m_mailList)
				{
					mail.Release();
				}

				m_mailList.Clear();
			}
		}

		public MailInfo GetMailInfo(Guid mailGuid)
		{
			lock (m_asyncObject)
			{
				foreach (MailInfo mailInfo in m_mailList)
				{
					// Linear scan; the first mail with this GUID wins.
					if (mailInfo.m_guid == mailGuid)
					{
						return mailInfo;
					}
				}
			}

			return null;
		}

		public void RemoveMail(Guid mailGuid)
		{
			MailInfo mailInfo = GetMailInfo(mailGuid);
			if (mailInfo == null)
			{
				return;
			}

			lock (m_asyncObject)
			{
				// Removes the mail from the list only; it is not returned to the pool here, so the
				// caller holds it.
				m_mailList.Remove(mailInfo);
			}
		}

		/// <summary>
		/// 메일 갯수를 반환합니다.
		/// </summary>
		/// <returns></returns>
		public int GetMailCount()
		{
			lock (m_asyncObject)
			{
				return m_mailList.Count;
			}
		}

		/// <summary>
		/// 정리해야 할 클라이언트 선물함의 최상위 우편물을 반환합니다.
		/// </summary>
		/// <returns></returns>
		public MailInfo GetRemainClientMailInfo()
		{
			lock (m_asyncObject)
			{
				// Fewer than 100 mails means nothing needs trimming.
				if (m_mailList.Count < m_maxClientMailCount)
				{
					return null;
				}

				int count = 0;
				foreach (MailInfo mailInfo in m_mailList)
				{
					// Returns the mail at index 99, the last one a packet can carry; with 150
					// mails that is the 100th in list order.
					if (count == m_maxClientMailCount - 1)
					{
						return mailInfo;
					}

					++count;
				}
			}

			return null;
		}

		public void InsertMail(MailInfo mailInfo)
		{
			lock (m_asyncObject)
			{
				// No cap is checked here.
				m_mailList.AddLast(mailInfo);
			}
		}

		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				// 클라이언트 우편물 개수...
				int clientMailCount = m_mailList.Count;
				// Caps the count at 100 so the written count matches the number of mails the loop
				// writes after it.
				if (clientMailCount > m_maxClientMailCount)
				{
					clientMailCount = m_maxClientMailCount;
				}

				packet.Write(clientMailCount);

				int index = 0;
				foreach (MailInfo mailInfo in m_mailList)
				{
					packet.Write(mailInfo);

					++index;
					if (index >= m_maxClientMailCount)
					{
						break;
					}
				}
			}
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			// Init runs outside the lock and takes it itself, so the list is empty before reading
			// starts.
			Init();

			lock (m_asyncObject)
			{
				int clientMailCount = packet.ReadInt32();
				for (int i = 0; i < clientMailCount; ++i)
				{
					MailInfo mailInfo = MailInfo.Create();
					mailInfo.ReadFromPacket(packet);
					m_mailList.AddLast(mailInfo);
				}
			}
		}
	}
}
