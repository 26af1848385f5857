/*
 * Abstract base for user records: identity, nickname, level, points, ranks, picture URL and
 * last-played data. The constructor creates the lock object and then calls the virtual Init, so a
 * subclass's Init runs during base construction. Most setters take m_asyncObject, but
 * SetWeeklyRank does not. The packet methods do not lock themselves, and PlayerInfo wraps them in
 * the lock. m_subID is kept in memory only and is never serialized.
 */
using System;
using VallaDor;

namespace Server
{
	public abstract class UserInfo : IPacketSerialize
	{
		public UserInfo()
		{
			// The lock object must exist before Init and before any setter that locks on it.
			this.m_asyncObject = new object();
			this.Init();
		}

		public Guid m_guid
		{
			get;
			protected set;
		}

		public string m_id
		{
			get;
			protected set;
		}

		public string m_subID
		{
			get;
			protected set;
		}

		public string m_nickname
		{
			get;
			protected set;
		}

		public int m_level
		{
			get;
			protected set;
		}

		public int m_weekGamePoint
		{
			get;
			protected set;
		}

		public int m_bestGamePoint
		{
			get;
			protected set;
		}

		public string m_pictureURL
		{
			get;
			protected set;
		}

		public int m_weeklyRank
		{
			get;
			protected set;
		}

		public int m_totalRank
		{
			get;
			protected set;
		}

		public short m_lastPlayCharType
		{
			get;
			set;
		}

		public string m_lastPlayCharName
		{
			get;
			set;
		}

		public short m_lastPlayPetType
		{
			get;
			set;
		}

		public int m_lastWeekGamePoint
		{
			get;
			set;
		}

		public virtual void Init()
		{
			this.m_guid = Guid.Empty;
			this.m_id = string.Empty;
			this.m_subID = string.Empty;
			this.m_nickname = string.Empty;
			this.m_level = 0;
			this.m_weekGamePoint = 0;
			this.m_bestGamePoint = 0;
			this.m_pictureURL = string.Empty;
			this.m_weeklyRank = 0;
			this.m_totalRank = 0;
			this.m_lastPlayCharType = 0;
			this.m_lastPlayCharName = string.Empty;
			// The pet type starts at -1, while every other numeric field starts at 0.
			this.m_lastPlayPetType = -1;
			this.m_lastWeekGamePoint = 0;
		}

		public void SetGuid(Guid guid)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				this.m_guid = guid;
			}
		}

		public void SetID(string id)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				this.m_id = id;
			}
		}

		public void SetSubID(string subID)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				this.m_subID = subID;
			}
		}

		public void SetWeeklyRank(int rank)
		{
			this.m_weeklyRank = rank;
		}

		public void SetPictureURL(string url)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				this.m_pictureURL = url;
			}
		}

		public void SetNickname(string nickname)
		{
			object asyncObject = this.m_asyncObject;
			lock (asyncObject)
			{
				this.m_nickname = nickname;
			}
		}

		/// <summary>
		/// Subclasses call this first and then append their own fields, so ReadFromPacket must read
		/// in the same order.
		/// </summary>
		public virtual void WriteToPacket(SendPacket packet)
		{
			packet.Write(this.m_guid);
			packet.Write(this.m_id);
			packet.Write(this.m_nickname);
			packet.Write(this.m_level);
			packet.Write(this.m_weekGamePoint);
			packet.Write(this.m_bestGamePoint);
			packet.Write(this.m_pictureURL);
			packet.Write(this.m_weeklyRank);
			packet.Write(this.m_totalRank);
			packet.Write(this.m_lastPlayCharType);
			packet.Write(this.m_lastPlayCharName);
			packet.Write(this.m_lastPlayPetType);
			packet.Write(this.m_lastWeekGamePoint);
		}

		public virtual void ReadFromPacket(ReceivePacket packet)
		{
			this.m_guid = packet.ReadGuid();
			this.m_id = packet.ReadString();
			this.m_nickname = packet.ReadString();
			this.m_level = packet.ReadInt32();
			this.m_weekGamePoint = packet.ReadInt32();
			this.m_bestGamePoint = packet.ReadInt32();
			this.m_pictureURL = packet.ReadString();
			this.m_weeklyRank = packet.ReadInt32();
			this.m_totalRank = packet.ReadInt32();
			this.m_lastPlayCharType = packet.ReadInt16();
			this.m_lastPlayCharName = packet.ReadString();
			this.m_lastPlayPetType = packet.ReadInt16();
			this.m_lastWeekGamePoint = packet.ReadInt32();
		}

		/// <summary>
		/// This lock is shared with subclasses and guards the fields they change.
		/// </summary>
		protected object m_asyncObject;
	}
}
