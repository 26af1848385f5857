/*
 * Checks EncryptLong: sums from += pass CheckHack, while a value put in through SetValue fails it,
 * leaves m_value at 0 and blocks later additions.
 */
using Xunit;

public class EncryptLongTests
{
	[Fact]
	public void AddingKeepsTheSumAndPassesTheCheck()
	{
		EncryptLong coin = new EncryptLong();
		coin += 100;
		coin += 23;
		coin.CheckHack();
		Assert.Equal(123, coin.m_value);
		Assert.True(coin.IsNonHacking());
	}

	[Fact]
	public void ValueChangedBehindItsShadowCopyIsCaught()
	{
		EncryptLong coin = new EncryptLong();
		coin += 100;
		coin.SetValue(999999);
		coin.CheckHack();
		Assert.False(coin.IsNonHacking());
		Assert.Equal(0, coin.m_value);
		coin += 5;
		Assert.Equal(0, coin.m_value);
	}
}
