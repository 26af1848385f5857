namespace VallaDor
{
	/// <summary>
	/// An error that can describe itself (PacketErrorInfo).
	/// </summary>
	public interface IErrorInfo
	{
		string GetErrorMessage();
	}
}
