/*
 * Wraps the KTPlay SDK for the game as one persistent Unity component. The Instance getter finds
 * or creates it, Awake keeps it across scene loads and raises the red-dot flag, and Start routes
 * the SDK's appear, disappear, reward and activity-status callbacks to onKTPlay. Each callback
 * arrives as a string that onKTPlay parses into a KTPlayCallbackParams and switches on by event
 * kind. Activity-status events update isShowRedDot for other code to read. Dispatched rewards
 * become Server.PresentInfo requests sent through ApplicationManager's game network client,
 * followed by one mail-info request, while the account, friendship and leaderboard handlers parse
 * their own parameter types and only log.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KTPlayManager : MonoBehaviour
{
	private static KTPlayManager m_instance = null;
	private static Dictionary<string, int> m_table = null;
	private bool isFirstShow = true;
	
	/// <summary>
	/// Lazy singleton getter. On first use it looks for a KTPlayManager already in the loaded
	/// scenes, and only if none exists does it build a new GameObject carrying the component; later
	/// reads return the cached reference. Awake does not assign m_instance, so an instance placed
	/// in a scene is picked up only on the first read of this property.
	/// </summary>
	public static KTPlayManager Instance
	{
		get 
		{ 
			if(m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(KTPlayManager)) as KTPlayManager;
				if(m_instance == null)
				{
					// Passing the component type to the GameObject constructor attaches it at
					// once, so its Awake runs and marks it DontDestroyOnLoad before GetComponent
					// hands back the reference.
					m_instance = new GameObject("KTPlayManager", typeof(KTPlayManager)).GetComponent<KTPlayManager>();
				}
			}
			
			return m_instance; 
		}
	}

	/// <summary>
	/// Starts true in Awake; after that, only ActivityStatusChanged events in onKTPlay change it.
	/// </summary>
	public bool isShowRedDot { get; set; }

	// Use this for initialization
	private void Awake()
	{
		// Keeps this object alive across scene changes, so the callbacks registered in Start still
		// have a receiver.
		DontDestroyOnLoad(gameObject);
		isShowRedDot = true;
	}
	
	void Start ()
	{
		// All four SDK callbacks share onKTPlay, which tells them apart by the parsed event kind
		// rather than by which setter registered them.
		KTPlay.SetViewDidAppearCallback(this,onKTPlay);
		KTPlay.SetViewDidDisappearCallback(this, onKTPlay);
		KTPlay.SetDidDispatchRewardsCallback(this, onKTPlay);
		KTPlay.SetActivityStatusChangedCallback(this, onKTPlay);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void Show()
	{
		KTPlay.Show();
	}

	/// <summary>
	/// param is the raw SDK payload; parsing it yields the event kind plus any rewards, activity
	/// flag or error. Event kinds without a case are ignored.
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
			Debug.Log("callback,KTPlay status = OnActivityStatusChanged");
			// Mirrors hasNewActivity into isShowRedDot, so a false report clears a dot set
			// earlier.
			if(ktplayCallbackParams.hasNewActivity)
			{
				isShowRedDot = true;
			}
			else
			{
				isShowRedDot = false;
			}
			break;
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.DidDispatchReward:
			Debug.Log("callback,KTPlay status = DidDispatchReward");
			// Each reward item maps by typeId to one PresentInfo. sapphire and coin put the item
			// value into the PresentInfo as the amount and send it once. The egg and box types set
			// a gamble kind, 0 for the n_ prefix and 1 for p_, and use the value as the number of
			// identical requests. For example, a p_egg with value 3 sends three RequestEventReward
			// calls, each carrying SetPetGamble(1).
			int rewardsCount = ktplayCallbackParams.rewards.Count;
			for (int i = 0; i < rewardsCount; i++)
			{
				KTPlay.KTPlayRewardsItem rewardsItem = (KTPlay.KTPlayRewardsItem) ktplayCallbackParams.rewards[i];
				Server.PresentInfo presentInfo = new Server.PresentInfo();
				// Number of times the same PresentInfo is requested; it stays 1 for the
				// amount-based sapphire and coin rewards.
				int num = 1;
				switch(rewardsItem.typeId)
				{
				case "sapphire":
					presentInfo.SetCash((int)rewardsItem.value);
					break;
				case "coin":
					presentInfo.SetCoin((int)rewardsItem.value);
					break;
				case "n_egg":
					presentInfo.SetPetGamble(0);
					num = (int)rewardsItem.value;
					break;
				case "p_egg":
					presentInfo.SetPetGamble(1);
					num = (int)rewardsItem.value;
					break;
				case "n_box":
					presentInfo.SetJewelryGamble(0);
					num = (int)rewardsItem.value;
					break;
				case "p_box":
					presentInfo.SetJewelryGamble(1);
					num = (int)rewardsItem.value;
					break;
				default:
					// Unknown typeIds set num to 0, so the request loop below does not run and the
					// item is only logged.
					num = 0;
					Debug.Log("OnDispatchRewoards:::::   callback, DispatchRewoards  = " + rewardsItem.name +", TypeId = "+ rewardsItem.typeId 
						+", Value = " + rewardsItem.value);
					break;
				}
				// Every KTPlay reward is requested with 1 as the first argument, once per count in
				// num.
				for(int j = 0; j < num; j ++)
					ApplicationManager.Instance.m_gameNetClient.RequestEventReward(1, presentInfo);
			}
			// Issued once after all items are processed, even when the reward list is empty or
			// every item had an unknown typeId.
			ApplicationManager.Instance.m_gameNetClient.RequestMailInfo(new GameNetClient.RequestInfo(null, true, true));
			break;
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.OnKTPlayError:
			// SDK errors are only logged with their code and description; no state changes.
			KTError ktError = ktplayCallbackParams.playError;
			Debug.Log("KTPlayParams.OnKTPlayError::::   code:"+  ktError.code + "    description:" + ktError.description);
			break;
		}
	}

	/// <summary>
	/// Parses account callbacks. Profile and login-status events log every field of the user they
	/// carry, and errors log their code and description.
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
	/// Parses friendship callbacks. It logs the pending friend-request count, one line per KTUser
	/// in a friend list, or the error.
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
	/// Parses leaderboard callbacks. Both leaderboard events log the page's total and nextCursor,
	/// then one line per KTUser in its items. ReportScore only logs that the reply arrived.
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
