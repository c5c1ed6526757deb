// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): nothing is sent anywhere; each call
// writes what it would have reported to the log.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
	public class Analytics
	{
		public static string AppKey { get; private set; }
		public static string ChannelId { get; private set; }

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			AppKey = appKey;
			ChannelId = channelId;
			Debug.Log("[Umeng] start appKey=" + appKey + " channel=" + channelId);
		}

		public static void SetLogEnabled(bool value) { Debug.Log("[Umeng] log " + (value ? "on" : "off")); }

		public static void Event(string eventId, Dictionary<string, string> attributes)
		{
			Debug.Log("[Umeng] event " + eventId + " " + Describe(attributes));
		}

		public static void onPause() { Debug.Log("[Umeng] pause"); }

		public static void onResume(string appKey, string channelId)
		{
			Debug.Log("[Umeng] resume appKey=" + appKey + " channel=" + channelId);
		}

		public static void onKillProcess() { Debug.Log("[Umeng] kill process"); }

		/// <summary>"{key=value, ...}" (TalkingData's events are logged the same way).</summary>
		internal static string Describe(Dictionary<string, string> attributes)
		{
			List<string> pairs = new List<string>();
			if (attributes != null)
				foreach (KeyValuePair<string, string> kv in attributes) pairs.Add(kv.Key + "=" + kv.Value);
			return "{" + string.Join(", ", pairs) + "}";
		}
	}

	/// <summary>The game-analytics part: payments and bonuses.</summary>
	public class GA : Analytics
	{
		public enum PaySource { PS_IAPP }
		public enum BonusSource { BS_Other }

		public static void Pay(double cash, PaySource source, string item, int amount, double price)
		{
			Debug.Log("[Umeng] pay " + cash + " via " + source + " item=" + item + " x" + amount + " price=" + price);
		}

		public static void Bonus(double coin, BonusSource source)
		{
			Debug.Log("[Umeng] bonus " + coin + " from " + source);
		}
	}
}
