namespace Server
{
	/// <summary>
	/// The currency a character is bought or levelled with.
	/// </summary>
	public enum PointType
	{
		Coin,
		Cash,
		Bell = Cash,	// older name of Cash (CharacterData keeps the cash discount as m_bellDiscountRate)
	}
}
