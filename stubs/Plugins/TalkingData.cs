// Stand-in for the TalkingData game-analytics SDK: TalkingDataGA, TDGAAccount, TDGAItem, TDGAVirtualCurrency, AccountType.
using System.Collections.Generic;

// Nothing is sent anywhere; an account keeps what it is given, the reports go nowhere.
public enum AccountType { ANONYMOUS, SINA_WEIBO }

public static class TalkingDataGA
{
	public static void OnStart(string appId, string channelId) { }
	public static void OnEnd() { }
	public static void OnEvent(string eventId, Dictionary<string, object> properties) { }
}

public class TDGAAccount
{
	public string accountId;
	public AccountType accountType;
	public int level;

	public static TDGAAccount SetAccount(string accountId) { TDGAAccount a = new TDGAAccount(); a.accountId = accountId; return a; }
	public void SetAccountType(AccountType type) { accountType = type; }
	public void SetLevel(int level) { this.level = level; }
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { }
	public static void OnUse(string item, int itemNumber) { }
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType) { }
	public static void OnChargeSuccess(string orderId) { }
	public static void OnReward(double virtualCurrencyAmount, string reason) { }
}
