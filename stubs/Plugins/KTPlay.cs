// Stand-in for the KTPlay community SDK: KTPlay, KTAccountManager, KTFriendship, KTPlayLeaderboard, KTUser, KTError.
using System.Collections;

// The community is not enabled and no one is logged in: the calls keep nothing, show nothing and
// never call back. A callback-params object is made from the SDK's message text; as no message
// ever comes, its fields stay empty.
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
		public KTPlayCallbackParams(string param) { }
	}

	public static bool IsEnabled() { return false; }
	public static bool IsShowing() { return false; }
	public static void Show() { }
	public static void Dismiss() { }
	public static void SetViewDidAppearCallback(object obj, Callback callback) { }
	public static void SetViewDidDisappearCallback(object obj, Callback callback) { }
	public static void SetDidDispatchRewardsCallback(object obj, Callback callback) { }
	public static void SetActivityStatusChangedCallback(object obj, Callback callback) { }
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
