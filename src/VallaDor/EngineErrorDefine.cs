namespace VallaDor
{
	/// <summary>
	/// Result byte of a system packet (the Auth reply).
	/// </summary>
	public enum EngineErrorDefine : byte
	{
		Success = 0,
	}
}
