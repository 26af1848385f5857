// Stand-in for the TalkingData game-analytics SDK: TalkingDataGA, TDGAAccount, TDGAItem, TDGAVirtualCurrency, AccountType.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Nothing is sent anywhere: each call is written to the log with its values, as the Android bridge
// stand-in does; an account keeps what it is given.
public enum AccountType { ANONYMOUS, SINA_WEIBO }

public static class TalkingDataGA
{
	internal static void Log(string call, params object[] args) { Debug.Log("TalkingData " + call + "(" + string.Join(", ", args) + ")"); }

	public static void OnStart(string appId, string channelId) { Log("OnStart", appId, channelId); }
	public static void OnEnd() { Log("OnEnd"); }
	public static void OnEvent(string eventId, Dictionary<string, object> properties) { Log("OnEvent", eventId, string.Join(", ", properties.Select(p => p.Key + "=" + p.Value))); }
}

public class TDGAAccount
{
	public string accountId;
	public AccountType accountType;
	public int level;

	public static TDGAAccount SetAccount(string accountId) { TalkingDataGA.Log("SetAccount", accountId); TDGAAccount a = new TDGAAccount(); a.accountId = accountId; return a; }
	public void SetAccountType(AccountType type) { TalkingDataGA.Log("SetAccountType", accountId, type); accountType = type; }
	public void SetLevel(int level) { TalkingDataGA.Log("SetLevel", accountId, level); this.level = level; }
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { TalkingDataGA.Log("OnPurchase", item, itemNumber, priceInVirtualCurrency); }
	public static void OnUse(string item, int itemNumber) { TalkingDataGA.Log("OnUse", item, itemNumber); }
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType) { TalkingDataGA.Log("OnChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType); }
	public static void OnChargeSuccess(string orderId) { TalkingDataGA.Log("OnChargeSuccess", orderId); }
	public static void OnReward(double virtualCurrencyAmount, string reason) { TalkingDataGA.Log("OnReward", virtualCurrencyAmount, reason); }
}
