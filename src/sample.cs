/*
 * Demo component that exercises the KTPlay SDK from an immediate-mode GUI. Start registers the
 * same four view and reward callbacks as KTPlayManager, requests one user profile, subscribes to
 * login-status changes and sends friend requests; the replies to those last three go to
 * onAccountManager and onFriendShip. OnGUI draws a column of buttons that each call one SDK
 * feature, most of them only when KTAccountManager.IsLoggedIn is true, and the leaderboard buttons
 * route their replies to onLeaderboard. All four handlers parse the string payload into the SDK's
 * parameter type and only log it, so unlike KTPlayManager, rewards here are logged but never
 * requested from the game server.
 */
using UnityEngine;
using System.Collections;

public class sample : MonoBehaviour
{
	/// <summary>
	/// Makes the first press of Show go through MAndroidManager instead of KTPlay.Show. It is
	/// cleared on that press and never set again.
	/// </summary>
	private bool isFirstShow =true;
	void Start ()
	{
		// Each of these four setters routes to onKTPlay, which separates them by the parsed event
		// kind.
		KTPlay.SetViewDidAppearCallback(this,onKTPlay);
		KTPlay.SetViewDidDisappearCallback(this, onKTPlay);
		KTPlay.SetDidDispatchRewardsCallback(this, onKTPlay);
		KTPlay.SetActivityStatusChangedCallback(this, onKTPlay);
		
		// The profile reply arrives later as a UserProfile event in onAccountManager.
		// SetLoginStatusChange sends StatusChange events to the same handler.
		KTAccountManager.UserProfile("10213403",this,onAccountManager);
		KTAccountManager.SetLoginStatusChange(this,onAccountManager);
		
		// The user ids go in as one comma-separated string; the result comes back through
		// onFriendShip.
		KTFriendship.SendFriendRequests("20609440,20547104,20082777", this, onFriendShip);

	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	/// <summary>
	/// Unity may call OnGUI several times per frame, but GUI.Button returns true only on the call
	/// that handles the click, so each action fires once per press. h is a fifteenth of the screen
	/// height, w half its width and spaceH a third of h. Button k, counted from 0, sits at x =
	/// width/4 and y = spaceH + k*(spaceH + h). On a 1500-pixel-high screen h is 100 and spaceH 33,
	/// so button 1 sits at y 166, and the eleventh button ends at 33 + 10*133 + 100 = 1463.
	/// </summary>
	void OnGUI()
	{
		int h = Screen.height / 15;
		int w = Screen.width / 2;
		int spaceH = h/3;

		float y;
		y = spaceH;
		
		if (GUI.Button(new Rect(Screen.width/4,y,w,h),"Show"))
		{
			// The first press calls KTPlayShow through MAndroidManager.CallStatic with three empty
			// strings. Later presses call KTPlay.Show only when the SDK is enabled and its view is
			// not already up.
			if(isFirstShow == true)
			{
				isFirstShow =false;
				MAndroidManager.Instance.CallStatic("KTPlayShow", string.Empty, string.Empty, string.Empty);
			}
			else if(KTPlay.IsEnabled() && !KTPlay.IsShowing())
			{
				KTPlay.Show();
			}
			else
			{
				// Logs both conditions so it is visible which one stopped Show.
				Debug.Log("KTPlay.IsEnabled() : " + KTPlay.IsEnabled());
				Debug.Log("!KTPlay.IsShowing() : " + !KTPlay.IsShowing());
			}
		}
		
		if(GUI.Button(new Rect(Screen.width/4,y + spaceH + h,w,h),"Dismiss"))
		{
			// Dismiss acts only when the SDK is enabled and its view is showing; otherwise the
			// press does nothing.
			if(KTPlay.IsEnabled() && KTPlay.IsShowing())
			{
				KTPlay.Dismiss();
			}
		}
		
		if(GUI.Button(new Rect(Screen.width/4,y + (spaceH + h) *2,w,h),"currentUser"))
		{
			// Reads the current account directly, without a callback, and logs its fields.
			KTUser currentUser = KTAccountManager.CurrentAccount();
			Debug.Log("currentUser:" + currentUser.userId + "  headerUrl:" + currentUser.headerUrl + "   nickname:" + currentUser.nickname + "   gender:" + currentUser.gender + "   city:" + currentUser.city
				+ "   score:" +currentUser.score + "  rank:" +currentUser.rank + "   snsUserId:" + currentUser.snsUserId + "    loginType:" + currentUser.loginType);
		}
		
		if(GUI.Button(new Rect(Screen.width/4,y + (spaceH + h) *3,w,h),"isLogin"))
		{
			// IsLoggedIn is a direct query; its result is logged at once.
			Debug.Log("isLogin:" + KTAccountManager.IsLoggedIn());
		}
		
		if(GUI.Button(new Rect(Screen.width/4,y + (spaceH + h) *4,w,h),"showLoginView"))
		{
			if(!KTAccountManager.IsLoggedIn())
			{

			}
		}

		if(GUI.Button(new Rect(Screen.width/4,y + (spaceH + h) *5,w,h),"FriendList"))
		{   
			if(KTAccountManager.IsLoggedIn())
			{
				// The list returns as a FriendList event in onFriendShip. When logged out, nothing
				// is requested.
				KTFriendship.FriendList(this, onFriendShip);
			}
		}
		
		if(GUI.Button(new Rect(Screen.width/4,y + (spaceH + h) *6,w,h),"showFriendRequestsView"))
		{
			if(KTAccountManager.IsLoggedIn())
			{
				KTFriendship.ShowFriendRequestsView();
			}
		}
		
		if(GUI.Button(new Rect(Screen.width/4,y + (spaceH + h) *7,w,h),"FriendsLeaderBoard"))
		{
			if(KTAccountManager.IsLoggedIn())
			{
				// Both leaderboard buttons pass the same string and the numbers 10 and 20. Their
				// pages come back through onLeaderboard as FriendsLeaderboard or GameLeaderboard
				// events.
				KTPlayLeaderboard.FriendsLeaderboard("59", 10, 20, this, onLeaderboard);
			}
		}
		
		if(GUI.Button(new Rect(Screen.width/4,y + (spaceH + h) *8,w,h),"GameLeaderBoard"))
		{
			if(KTAccountManager.IsLoggedIn())
			{
				KTPlayLeaderboard.GameLeaderboard("59", 10, 20, this, onLeaderboard);
			}
		}
		
		if(GUI.Button(new Rect(Screen.width/4,y + (spaceH + h) *9,w,h),"ReportScore"))
		{
			if(KTAccountManager.IsLoggedIn())
			{
				// Reports the fixed score 20000 under the same string the leaderboard queries use;
				// the confirmation arrives as a ReportScore event.
				KTPlayLeaderboard.ReportScore(20000, "59", this, onLeaderboard);
			}
		}
		
		if(GUI.Button(new Rect(Screen.width/4,y + (spaceH + h) *10,w,h),"ShareScreenshotToKT"))
		{ 
			if(KTAccountManager.IsLoggedIn())
			{

			}
		}
	}
	
	/// <summary>
	/// Unlike KTPlayManager's handler, ActivityStatusChanged here changes no flag, and
	/// DidDispatchReward only logs each item's name, typeId and value.
	/// </summary>
	void onKTPlay(string param)
	{
		KTPlay.KTPlayCallbackParams ktplayCallbackParams = new KTPlay.KTPlayCallbackParams(param);

		switch(ktplayCallbackParams.KTPlayEventResult)
		{
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.DidAppear:
			Debug.Log("callback,KTPlay status = DidAppear");
			break;
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.DidDisappear:
			Debug.Log("callback,KTPlay status = DidDisappear");
			break;
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.ActivityStatusChanged:
			// The bool is appended with no separator, so the message ends in True or False.
			Debug.Log("callback,KTPlay status = ActivityStatusChanged" + ktplayCallbackParams.hasNewActivity);
			break;
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.DidDispatchReward:
			Debug.Log("callback,KTPlay status = DidDispatchReward");
			int rewardsCount = ktplayCallbackParams.rewards.Count;
			
			for (int i = 0; i < rewardsCount; i++)
			{
				KTPlay.KTPlayRewardsItem rewardsItem = (KTPlay.KTPlayRewardsItem)ktplayCallbackParams.rewards[i];
				Debug.Log("OnDispatchRewoards:::::   callback, DispatchRewoards  = " + rewardsItem.name +", TypeId = "+ rewardsItem.typeId
					+", Value = " + rewardsItem.value);
			}
			break;
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.OnKTPlayError:
			KTError ktError = ktplayCallbackParams.playError;
			Debug.Log("KTPlayParams.OnKTPlayError::::   code:"+  ktError.code + "    description:" + ktError.description);
			break;
		}
	}
	
	/// <summary>
	/// A UserProfile event carries its user in oneUser. A StatusChange event carries it in
	/// statusUser, together with isLogin.
	/// </summary>
	void onAccountManager(string param)
	{
		KTAccountManager.KTAccountManagerCallbackParams accountParams = new KTAccountManager.KTAccountManagerCallbackParams(param);
		switch(accountParams.accountManagerEventResult)
		{
		case KTAccountManager.KTAccountManagerCallbackParams.KTAccountManagerEvent.UserProfile:
			KTUser profileUser = accountParams.oneUser;
			Debug.Log("KTPlayAccountEventUserProfile::::currentUser:" + profileUser.userId + "  headerUrl:" + profileUser.headerUrl + "   nickname:" + profileUser.nickname + "   gender:" + profileUser.gender + "   city:" + profileUser.city
				+ "   score:" +profileUser.score + "  rank:" +profileUser.rank + "   snsUserId:" + profileUser.snsUserId + "    loginType:" + profileUser.loginType);
			break;
		case KTAccountManager.KTAccountManagerCallbackParams.KTAccountManagerEvent.StatusChange:
			KTUser statusUser = accountParams.statusUser;
			Debug.Log("KTPlayAccountEventStatusChange:::   islogin:" + accountParams.isLogin + "   currentUser:" + statusUser.userId + "  headerUrl:" + statusUser.headerUrl + "   nickname:" + statusUser.nickname + "   gender:" + statusUser.gender + "   city:" + statusUser.city
				+ "   score:" +statusUser.score + "  rank:" +statusUser.rank + "   snsUserId:" + statusUser.snsUserId + "    loginType:" + statusUser.loginType);
			break;
		case KTAccountManager.KTAccountManagerCallbackParams.KTAccountManagerEvent.OnKTPlayError:
			KTError accountError = accountParams.playError;
			Debug.Log("KTPlayParams.OnKTPlayError::::   code:"+  accountError.code + "    description:" + accountError.description);
			break;
		}
	}
	
	/// <summary>
	/// Logs the friend-request count, one line per KTUser in a FriendList reply, or the error's
	/// code and description.
	/// </summary>
	void onFriendShip(string param)
	{
		KTFriendship.KTFriendShipCallbackParams friendshipParams = new KTFriendship.KTFriendShipCallbackParams(param);
		switch(friendshipParams.friendshipEventResult)
		{
		case KTFriendship.KTFriendShipCallbackParams.KTFriendshipEvent.FriendRequestCount:
			Debug.Log("KTPlayParams.friendRequestCount::::"+friendshipParams.friendRequestCount);
			break;
		case KTFriendship.KTFriendShipCallbackParams.KTFriendshipEvent.FriendList:
			ArrayList friendList = friendshipParams.friendList;
			int friendCount = friendList.Count;
			for (int i = 0; i < friendCount; i++)
			{
				KTUser u = (KTUser) friendList[i];
				Debug.Log("KTPlayFriendShipEventFriendList:::   currentUser:" + u.userId + "  headerUrl:" + u.headerUrl + "   nickname:" + u.nickname + "   gender:" + u.gender + "   city:" + u.city
					+ "   score:" +u.score + "  rank:" +u.rank + "   snsUserId:" + u.snsUserId + "    loginType:" + u.loginType);
			}
			break;
		case KTFriendship.KTFriendShipCallbackParams.KTFriendshipEvent.OnKTPlayError:
			KTError friendshipError = friendshipParams.playError;
			Debug.Log("KTPlayParams.OnKTPlayError::::   code:"+  friendshipError.code + "    description:" + friendshipError.description);
			break;
		}
	}
	
	/// <summary>
	/// Both leaderboard events log the page total and nextCursor, then one line per KTUser in
	/// items. ReportScore only logs that the reply arrived.
	/// </summary>
	void onLeaderboard(string param)
	{
		KTPlayLeaderboard.KTLeaderboardCallbackParams leaderboardParams = new KTPlayLeaderboard.KTLeaderboardCallbackParams(param);
		switch(leaderboardParams.leaderboardEventResult)
		{
		case KTPlayLeaderboard.KTLeaderboardCallbackParams.KTLeaderboardEvent.FriendsLeaderboard:
			KTPlayLeaderboard.KTLeaderboardPaginator friendsPaginator = leaderboardParams.friendLeaderboardPaginator;
			Debug.Log("KTPlayParams.KTPlayLeaderboardEventFriendsLeaderboard::::  total:" + friendsPaginator.total + "   nextCursor" + friendsPaginator.nextCursor);
			ArrayList friendsItems = friendsPaginator.items;
			int friendsCount = friendsItems.Count;
			for (int i = 0; i < friendsCount; i++)
			{
				KTUser u = (KTUser) friendsItems[i];
				Debug.Log("KTPlayLeaderboardEventFriendsLeaderboard:::   currentUser:" + u.userId + "  headerUrl:" + u.headerUrl + "   nickname:" + u.nickname + "   gender:" + u.gender + "   city:" + u.city
					+ "   score:" +u.score + "  rank:" +u.rank + "   snsUserId:" + u.snsUserId + "    loginType:" + u.loginType);
			}
			break;
		case KTPlayLeaderboard.KTLeaderboardCallbackParams.KTLeaderboardEvent.GameLeaderboard:
			KTPlayLeaderboard.KTLeaderboardPaginator gamePaginator = leaderboardParams.gameLeaderboardPaginator;
			Debug.Log("KTPlayParams.KTPlayLeaderboardEventGameLeaderboard::::  total:" + gamePaginator.total + "   nextCursor" + gamePaginator.nextCursor);
			ArrayList gameItems = gamePaginator.items;
			int gameCount = gameItems.Count;
			for (int i = 0; i < gameCount; i++)
			{
				KTUser u = (KTUser) gameItems[i];
				Debug.Log("KTPlayLeaderboardEventGameLeaderboard:::   currentUser:" + u.userId + "  headerUrl:" + u.headerUrl + "   nickname:" + u.nickname + "   gender:" + u.gender + "   city:" + u.city
					+ "   score:" +u.score + "  rank:" +u.rank + "   snsUserId:" + u.snsUserId + "    loginType:" + u.loginType);
			}
			break;
		case KTPlayLeaderboard.KTLeaderboardCallbackParams.KTLeaderboardEvent.ReportScore:
			Debug.Log("KTPlayParams.KTPlayLeaderboardEventReportScore::::");
			break;
		case KTPlayLeaderboard.KTLeaderboardCallbackParams.KTLeaderboardEvent.OnKTPlayError:
			KTError leaderboardError = leaderboardParams.playError;
			Debug.Log("KTPlayParams.OnKTPlayError::::   code:"+  leaderboardError.code + "    description:" + leaderboardError.description);
			break;
		}
	}
}
