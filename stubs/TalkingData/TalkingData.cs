// Stand-in for the TalkingData analytics SDK (TalkingDataGA, TDGAAccount, TDGAVirtualCurrency, AccountType)
// and its ad-tracking SDK (TDAdTrackingBinding): nothing is sent anywhere; each call writes what it would
// have reported to the log.
using System.Collections.Generic;
using UnityEngine;

public enum AccountType { ANONYMOUS }

public static class TalkingDataGA
{
	public static void OnStart(string appId, string channelId)
	{
		Debug.Log("[TalkingData] start appId=" + appId + " channel=" + channelId);
	}

	public static void OnEnd() { Debug.Log("[TalkingData] end"); }

	/// <summary>The id this device is counted under.</summary>
	public static string GetDeviceId() { return SystemInfo.deviceUniqueIdentifier; }

	public static void OnEvent(string actionId, Dictionary<string, string> parameters)
	{
		Debug.Log("[TalkingData] event " + actionId + " " + Umeng.Analytics.Describe(parameters));
	}
}

/// <summary>The player's account as TalkingData knows it.</summary>
public class TDGAAccount
{
	public string accountId;

	public static TDGAAccount SetAccount(string accountId)
	{
		Debug.Log("[TalkingData] account " + accountId);
		return new TDGAAccount { accountId = accountId };
	}

	public void SetAccountType(AccountType type) { Debug.Log("[TalkingData] account " + accountId + " type " + type); }
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType,
		double virtualCurrencyAmount, string paymentType)
	{
		Debug.Log("[TalkingData] charge request order=" + orderId + " item=" + iapId + " " + currencyAmount + " "
			+ currencyType + " virtual=" + virtualCurrencyAmount + " via " + paymentType);
	}

	public static void OnChargeSuccess(string orderId)
	{
		Debug.Log("[TalkingData] charge success order=" + orderId);
	}
}

public static class TDAdTrackingBinding
{
	public static void OnRegister(string accountId) { Debug.Log("[TDAdTracking] register " + accountId); }

	public static void OnLogin(string accountId) { Debug.Log("[TDAdTracking] login " + accountId); }

	public static void OnPay(string accountId, string orderId, int amount, string currencyType, string payType)
	{
		Debug.Log("[TDAdTracking] pay " + accountId + " order=" + orderId + " " + amount + " " + currencyType + " via " + payType);
	}
}
