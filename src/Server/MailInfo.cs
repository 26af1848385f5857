/*
 * Represents one mail with sender details, a delivery time and an optional present, recycled
 * through a static pool. Create builds the pool on first use, takes an instance and resets it with
 * Init; Release hands it back, so a caller must not keep using an instance after releasing it.
 * SetInfo fills every field at once, and the packet form writes the fields in a fixed order with a
 * boolean before the present saying whether one follows.
 */
using System;
using VallaDor;

namespace Server
{
	/// <summary>
	/// 메일
	/// </summary>
	public class MailInfo : IDisposable, IPacketSerialize
	{
		#region 멤버 변수

		private static MemoryPool<MailInfo> m_mailPool;
		private object m_asyncObject;

		public Guid m_guid			{ get; protected set; }		// 메일 상호 식별 코드
		public Type m_type			{ get; protected set; }
		public string m_message		{ get; protected set; }		// 내용
		public Guid m_senderGuid	{ get; protected set; }		// 보낸 유저 ID (user guid)
		public string m_senderNickname				{ get; protected set; }		// 보낸 유저 닉네임
		public string m_senderPictureURL			{ get; protected set; }		// 보낸 유저 사진 URL
		public PresentInfo m_presentInfo			{ get; protected set; }		// 선물 정보
		public DateTime m_deliveryDate				{ get; protected set; }		// 보낸 시간

		#endregion

		#region 상수 정의

		/// <summary>
		/// Sent as a single byte in packets.
		/// </summary>
		public enum Type : byte
		{
			System,							// 시스템 메시지
			User,							// 유저
			InviteFriend,					// 친구 초대 메시지
		}

		#endregion

		#region 메서드

		public MailInfo()
		{
			m_asyncObject = new object();
			m_presentInfo = null;

			Init();
		}

		public static MailInfo Create()
		{
			// The pool is built lazily on the first Create.
			if (null == m_mailPool)
			{
				m_mailPool = new MemoryPool<MailInfo>(0x000000C8, 0x000003E8, 600000);
			}
			
			// alloc...
			MailInfo mail = m_mailPool.Alloc();
			
			// init...
			mail.Init();

			return mail;
		}

		/// <summary>
		/// 풀에 반납합니다.
		/// </summary>
		public void Release()
		{
			m_mailPool.Free(this);
		}

		public void Dispose()
		{
		}

		public void Init()
		{
			lock (m_asyncObject)
			{
				m_type = Type.System;
				m_message = string.Empty;
				m_guid = Guid.Empty;
				m_senderGuid = Guid.Empty;
				m_senderNickname = string.Empty;
				m_senderPictureURL = string.Empty;
				m_presentInfo = null;
				// A fresh or reset mail is stamped with the current server time and carries no
				// present.
				m_deliveryDate = ServerData.GetTime();
			}
		}

		public void SetInfo(Guid guid, Type type, string message, Guid senderGuid, string senderNickname, string senderPictureURL, DateTime deliveryDate, PresentInfo presentInfo)
		{
			lock (m_asyncObject)
			{
				m_type = type;
				m_guid = guid;
				m_message = message;
				m_senderGuid = senderGuid;
				m_senderNickname = senderNickname;
				m_senderPictureURL = senderPictureURL;
				m_deliveryDate = deliveryDate;
				m_presentInfo = presentInfo;
			}
		}

		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject)
			{
				packet.Write(m_guid);
				packet.Write((byte)m_type);
				packet.Write(m_message);
				packet.Write(m_senderGuid);
				packet.Write(m_senderNickname);
				packet.Write(m_senderPictureURL);
				packet.Write(m_deliveryDate);
				// The boolean tells the reader whether a present follows; ReadFromPacket reads it
				// first and only then a PresentInfo.
				if (m_presentInfo != null)
				{
					packet.Write(true);
					packet.Write(m_presentInfo);
				}
				else
				{
					packet.Write(false);
				}
			}
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				m_guid = packet.ReadGuid();
				m_type = (MailInfo.Type)packet.ReadByte();
				m_message = packet.ReadString();
				m_senderGuid = packet.ReadGuid();
				m_senderNickname = packet.ReadString();
				m_senderPictureURL = packet.ReadString();
				m_deliveryDate = packet.ReadDateTime();

				bool presentInfoExist = packet.ReadBoolean();

				if (presentInfoExist)
				{
					// A new PresentInfo is built for every read rather than reusing the old one.
					m_presentInfo = new PresentInfo();
					packet.Read(m_presentInfo);
				}
				else
				{
					m_presentInfo = null;
				}
			}
		}

		#endregion
	}
}
