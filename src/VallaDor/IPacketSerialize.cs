namespace VallaDor
{
	/// <summary>
	/// An object that writes itself into a packet and reads itself back, field by field, in the
	/// same order (SendPacket.Write / ReceivePacket.Read call these).
	/// </summary>
	public interface IPacketSerialize
	{
		void WriteToPacket(SendPacket packet);
		void ReadFromPacket(ReceivePacket packet);
	}
}
