// Stand-in for the KTPlay community SDK: KTPlay, KTAccountManager, KTFriendship, KTPlayLeaderboard, KTUser, KTError.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

// The community is not enabled and no one is logged in: the calls show nothing and the account,
// friendship and leaderboard calls never call back. KTPlay keeps the callbacks the game sets, and
// the message its native side sends reaches them (ReceiveNativeMessage); a callback-params object
// is made from that message's text.
public class KTError
{
	public long code;
	public string description;
}

public class KTUser
{
	public string userId, headerUrl, nickname, city, score, snsUserId, loginType;
	public int gender;
	public long rank;
}

public static class KTPlay
{
	public delegate void Callback(string param);

	public class KTPlayRewardsItem
	{
		public string name, typeId;
		public long value;
	}

	public class KTPlayCallbackParams
	{
		public enum KTPlayEvent { DidAppear, DidDisappear, DidDispatchReward, ActivityStatusChanged, OnKTPlayError }
		public KTPlayEvent KTPlayEventResult;
		public bool hasNewActivity;
		public ArrayList rewards = new ArrayList();
		public KTError playError;

		// The message: {"event":"DidDispatchReward","rewards":[{"name":..,"typeId":..,"value":..}],
		// "hasNewActivity":true,"error":{"code":..,"description":..}}, each part but the event optional.
		public KTPlayCallbackParams(string param)
		{
			using (JsonDocument doc = JsonDocument.Parse(param))
			{
				JsonElement root = doc.RootElement, e;
				KTPlayEventResult = (KTPlayEvent)Enum.Parse(typeof(KTPlayEvent), root.GetProperty("event").GetString());
				if (root.TryGetProperty("hasNewActivity", out e)) hasNewActivity = e.GetBoolean();
				if (root.TryGetProperty("rewards", out e))
					foreach (JsonElement r in e.EnumerateArray())
						rewards.Add(new KTPlayRewardsItem { name = r.GetProperty("name").GetString(), typeId = r.GetProperty("typeId").GetString(), value = r.GetProperty("value").GetInt64() });
				if (root.TryGetProperty("error", out e))
					playError = new KTError { code = e.GetProperty("code").GetInt64(), description = e.GetProperty("description").GetString() };
			}
		}
	}

	static readonly Dictionary<KTPlayCallbackParams.KTPlayEvent, Callback> s_callbacks = new Dictionary<KTPlayCallbackParams.KTPlayEvent, Callback>();

	// The native side sends a message: it reaches the callback set for its event; an error reaches
	// each callback set, once.
	public static void ReceiveNativeMessage(string message)
	{
		KTPlayCallbackParams.KTPlayEvent e = new KTPlayCallbackParams(message).KTPlayEventResult;
		foreach (Callback callback in s_callbacks.Where(c => c.Key == e || e == KTPlayCallbackParams.KTPlayEvent.OnKTPlayError).Select(c => c.Value).Distinct().ToList())
			callback(message);
	}

	public static bool IsEnabled() { return false; }
	public static bool IsShowing() { return false; }
	public static void Show() { }
	public static void Dismiss() { }
	public static void SetViewDidAppearCallback(object obj, Callback callback) { s_callbacks[KTPlayCallbackParams.KTPlayEvent.DidAppear] = callback; }
	public static void SetViewDidDisappearCallback(object obj, Callback callback) { s_callbacks[KTPlayCallbackParams.KTPlayEvent.DidDisappear] = callback; }
	public static void SetDidDispatchRewardsCallback(object obj, Callback callback) { s_callbacks[KTPlayCallbackParams.KTPlayEvent.DidDispatchReward] = callback; }
	public static void SetActivityStatusChangedCallback(object obj, Callback callback) { s_callbacks[KTPlayCallbackParams.KTPlayEvent.ActivityStatusChanged] = callback; }
}

public static class KTAccountManager
{
	public delegate void Callback(string param);

	public class KTAccountManagerCallbackParams
	{
		public enum KTAccountManagerEvent { UserProfile, StatusChange, OnKTPlayError }
		public KTAccountManagerEvent accountManagerEventResult;
		public bool isLogin;
		public KTUser oneUser, statusUser;
		public KTError playError;
		public KTAccountManagerCallbackParams(string param) { }
	}

	public static bool IsLoggedIn() { return false; }
	public static KTUser CurrentAccount() { return null; }
	public static void SetLoginStatusChange(object obj, Callback callback) { }
	public static void UserProfile(string userId, object obj, Callback callback) { }
}

public static class KTFriendship
{
	public delegate void Callback(string param);

	public class KTFriendShipCallbackParams
	{
		public enum KTFriendshipEvent { FriendRequestCount, FriendList, OnKTPlayError }
		public KTFriendshipEvent friendshipEventResult;
		public int friendRequestCount;
		public ArrayList friendList = new ArrayList();
		public KTError playError;
		public KTFriendShipCallbackParams(string param) { }
	}

	public static void ShowFriendRequestsView() { }
	public static void FriendList(object obj, Callback callback) { }
	public static void SendFriendRequests(string userIds, object obj, Callback callback) { }
}

public static class KTPlayLeaderboard
{
	public delegate void Callback(string param);

	public class KTLeaderboardPaginator
	{
		public int total;
		public string nextCursor;
		public ArrayList items = new ArrayList();
	}

	public class KTLeaderboardCallbackParams
	{
		public enum KTLeaderboardEvent { FriendsLeaderboard, GameLeaderboard, ReportScore, OnKTPlayError }
		public KTLeaderboardEvent leaderboardEventResult;
		public KTLeaderboardPaginator friendLeaderboardPaginator, gameLeaderboardPaginator;
		public KTError playError;
		public KTLeaderboardCallbackParams(string param) { }
	}

	public static void FriendsLeaderboard(string leaderboardId, int startIndex, int count, object obj, Callback callback) { }
	public static void GameLeaderboard(string leaderboardId, int startIndex, int count, object obj, Callback callback) { }
	public static void ReportScore(long score, string leaderboardId, object obj, Callback callback) { }
}
