namespace VallaDor
{
	/// <summary>
	/// System packet ids; they start at 60000, above every game protocol id.
	/// </summary>
	public enum SystemProtocol : ushort
	{
		Auth = 60001,	// the id NetClient.SendAuth sends; the reply carries the same id
	}
}
