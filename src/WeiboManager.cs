/*
 * Bridges the game and the Android Weibo integration. It starts login, logout, invite and boast
 * calls through MAndroidManager and receives their results as string callbacks. The OnSet methods
 * store the user's profile fields. OnLoginComplete with "1" in the Lobby scene sends those stored
 * values to the game server as a login request, so the profile callbacks must arrive first. Login
 * state is kept in public flags that the callbacks update, and the instance persists across scene
 * loads.
 */
using UnityEngine;

public class WeiboManager : MonoBehaviour
{
	/// <summary>
	/// Set by OnAutoLogin, and true only for the exact string "true".
	/// </summary>
	public bool isAutoLogin { get; set; }

	public bool isLogin { get; set; }

	public bool isHaveWeiboUserData {get;set;}

	public bool isLoginFalse {get;set;}

	private static WeiboManager _instance = null;
	private GameObject m_lastBoastButton = null;
	private string m_lastFriendID = null;
	
	public string m_id { get; set; }
	public string m_name { get; set; }
	public string m_image_url { get; set; }
	public string m_gender { get; set; }
	public string m_location { get; set; }

	/// <summary>
	/// Finds an existing WeiboManager, or creates one on a new GameObject marked to persist across
	/// scene loads. Start applies the same marking to an instance placed in the scene.
	/// </summary>
	public static WeiboManager Instance
	{
		get
		{
			if( !_instance )
			{
				_instance = FindObjectOfType(typeof(WeiboManager)) as WeiboManager;
				if( !_instance )
				{
					_instance = new GameObject("WeiboManager").AddComponent(typeof(WeiboManager)) as WeiboManager;
					GameObject.DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}
	
	void Start ()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	public void OnAutoLogin(string value)
	{
		if(value == "true")
		{
			isAutoLogin = true;
		}
		else
		{
			isAutoLogin = false;
		}
	}
	
	/// <summary>
	/// The callback value chooses the branch. "0" only sets isLogin. "1" means user data is
	/// available and, in the Lobby scene, starts the server login. "false" resets the flags and
	/// shows a retry message. Any other value changes nothing.
	/// </summary>
	public void OnLoginComplete(string value)
	{
		Debug.Log("OnLoginComplete : " + value);
		
		if(value == "0")
		{
			isLogin = true;
		}
		else if(value == "1")
		{
			isLoginFalse = false;
			isHaveWeiboUserData = true;

			if(Application.loadedLevelName == "Lobby")
			{
				var key = SystemInfo.deviceUniqueIdentifier;

				// Packet_userUid
				string ownerUid = string.Empty;
				// Packet_userName
				string name = string.Empty;
				// Packet_isMale
				var isMale = 0; // bool -> int
				// Packet_sns
				string sns = string.Empty;
				// Packet_existField
				var existField = (short)0;
				// Packet_fieldId
				string fieldId = string.Empty;
				// Packet_smallurl
				string smallUrl = string.Empty;
	
				var query = "";
				query = query + MAndroidManager.Instance.GetPushID();
				
				// The server login fields are filled from the stored profile. isMale is always
				// sent as 1, the stored gender goes into the sns field, existField stays 0 and
				// fieldId stays empty.
				ownerUid = Instance.m_id;
				name = Instance.m_name;
				isMale = 1;
				sns = Instance.m_gender;
				smallUrl = Instance.m_image_url;
				
				// Refreshes the option panel's Weibo button before sending the server request.
				OptionPanel.Instance.CheckWeiboLoginButton();
				ApplicationManager.Instance.m_gameNetClient.RequestLoginInGame(ownerUid, name, isMale, sns, existField, fieldId, smallUrl);			
			}
		}
		else if(value == "false") // false
		{
			isLogin = false;
			isHaveWeiboUserData = false;
			isLoginFalse = true;
			
			// Both branches show the same retry message; outside the Lobby the login panel is also
			// told that login failed.
			if(Application.loadedLevelName == "Lobby")
			{
				PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText("실패했습니다. 다시 시도하세요"));
			}
			else
			{
				PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText("실패했습니다. 다시 시도하세요"));
				LogInPanel.Instance.OnLogInFalse();
			}
		}
	}
	
	/// <summary>
	/// On "true" this clears the login flags and shows an OK-only dialog whose confirmation calls
	/// GoToLogin. On "false" it only shows a retry message.
	/// </summary>
	public void onLogoutComplete(string value)
	{
		Debug.Log("onLogoutComplete : " + value);
		
		if(value == "true")
		{
			isAutoLogin = false;
			isLogin = false;
			isHaveWeiboUserData = false;
			
			// logout dialog 뒤로 돌아갑니다.
			PopupDialogManager.Instance.AddModalDialog( new ModalDialogInfo( LocalizationManager.Instance.GetText( "로그아웃 성공, 초기화면으로 돌아갑니다."), new ModalDialog.OnYesFunction(GoToLogin), null, ModalDialogInfo.ButtonType.OK_ONLY));
		}
		else if(value == "false")
		{
			PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText( "실패했습니다. 다시 시도하세요"));
		}
	}
	
	public void GoToLogin()
	{
		ApplicationManager.Instance.ChangeScene( ApplicationManager.SceneType.Login, null);
	}
	
	public void OnSetUserID(string id)
	{
		m_id = id;
	}
	
	public void OnSetUserName(string name)
	{
		m_name = name;
	}
	
	public void OnSetUserURL(string url)
	{
		m_image_url = url;
	}
	
	public void OnSetGender(string gender)
	{
		m_gender = gender;
	}
	
	public void OnSetLocation(string location)
	{
		m_location = location;
	}
	
	/// <summary>
	/// A cancel only matters outside the Lobby, where the login panel is told that login failed.
	/// </summary>
	public void OnLoginCancel(string value)
	{
		if(Application.loadedLevelName != "Lobby")
		   LogInPanel.Instance.OnLogInFalse();
	}
	
	public void OnException(string e)
	{
		Debug.Log("OnException : " + e.ToString());
	}
	
	/// <summary>
	/// Clears isHaveWeiboUserData before starting login, so the flag only becomes true again on a
	/// "1" completion. LoginLobby makes the same native call without clearing it.
	/// </summary>
	public void Login()
	{
		isHaveWeiboUserData = false;
		
		MAndroidManager.Instance.CallStatic("WeiboLogin", string.Empty, string.Empty, string.Empty);
	}
	
	public void LoginLobby()
	{
		MAndroidManager.Instance.CallStatic("WeiboLogin", string.Empty, string.Empty, string.Empty);
	}
	
	public void Logout()
	{
		MAndroidManager.Instance.CallStatic("WeiboLogout", string.Empty, string.Empty, string.Empty);
	}
	
	public void Inviate()
	{
		// Makes the same native Invite and Boast calls as WechatManager, with "Weibo" as the first
		// argument.
		MAndroidManager.Instance.CallStatic("Invite", "Weibo", string.Empty, string.Empty);
	}
	
	public void Boast(string type, string value)
	{
		MAndroidManager.Instance.CallStatic("Boast", "Weibo", type, value);
	}

	/// <summary>
	/// Only an exact "success" result reports the Weibo boast mission action.
	/// </summary>
	public void OnBoast(string result)
	{
		if(result == "success")
			MissionManager.Instance.RequestMissionAction(Server.MissionData.Condition.BOAST_WEIBO);
	}
	
	void Update ()
	{

	}
}
