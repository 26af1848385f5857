namespace Server
{
	/// <summary>
	/// Character ids as the server numbers them (PlayerCharacter.CharacterType Ch0..Ch12).
	/// </summary>
	public enum Character
	{
		Character04 = 4,
	}
}
