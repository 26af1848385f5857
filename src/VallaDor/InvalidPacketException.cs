/*
 * An exception that carries the packet it concerns in m_packet for the handler.
 */
using UnityEngine;
using System;

namespace VallaDor
{
	/// <summary>
	/// Packet的容器类异常
	/// </summary>
	public class InvalidPacketException : System.Exception
	{
		public Packet m_packet;
		public InvalidPacketException(Packet p_packet)
		{
			m_packet = p_packet;
		}
	}

}
