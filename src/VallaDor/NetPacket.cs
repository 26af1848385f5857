/*
 * Declares an exception type and a packet error record for the VallaDor namespace. The record's
 * error text is its stored message followed by the packet's id.
 */
using UnityEngine;
using System;
using Server;
using VallaDor;


namespace VallaDor
{
    class EngineException : Exception
    {
        private string m_message;

        public EngineException()
            : base()
        {
        }

    }



    class PacketErrorInfo : IErrorInfo
    {
        public string m_message;
        public Packet m_packet;

        private PacketErrorInfo( string message, Packet packet )
        {
            m_message = message;
            m_packet = packet;
        }

        public string GetErrorMessage()
        {
            // Calls a method on m_packet, so a null packet throws here.
            return m_message + " packet id:" + m_packet.GetID();
        }
    }
}
