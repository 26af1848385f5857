/*
 * One board entry: an id, the poster's GUID and nickname, and the message. Every setter and both
 * packet methods take a per-instance lock. Init changes only the id and leaves the other fields as
 * they were. ReadFromPacket expects the order WriteToPacket uses: an Int32 id, the GUID, the
 * nickname and the message.
 */
using UnityEngine;
using System;

namespace Server
{
	public class DisplayInfo : VallaDor.IPacketSerialize
	{
		public int m_id { get; protected set; }
		public Guid m_userGuid { get; protected set; }
		public string m_userNickname { get; protected set; }
		public string m_message { get; protected set; }
		
		protected object m_asyncObject;
		
		public DisplayInfo()
		{
			m_asyncObject = new object();
			
			Init(0);
		}
		
		public DisplayInfo(int id)
		{
			m_asyncObject = new object();
			
			Init(id);
		}
		
		public void Init(int id)
		{
			lock(m_asyncObject)
			{
				m_id = id;
			}
		}

		public void SetInfo(int id, Guid userGuid, string userNickname, string message)
		{
			lock(m_asyncObject)
			{
				m_id = id;
				
				m_userGuid = userGuid;
				m_userNickname = userNickname;
				
				m_message = message;
			}
		}
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(m_asyncObject)
			{
				packet.Write(m_id);
				packet.Write(m_userGuid);
				packet.Write(m_userNickname);
				packet.Write(m_message);
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
				m_id = packet.ReadInt32();
				m_userGuid = packet.ReadGuid();
				m_userNickname = packet.ReadString();
				m_message = packet.ReadString();
			}
		}
	}
}
