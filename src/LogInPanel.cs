/*
 * Runs the startup gate before login. Awake picks the server URLs, and Start wires the buttons and
 * launches WebAccess. WebAccess reads a maintenance flag and branches to one of three paths: the
 * version check, a notice that leads to the version check, or a maintenance text that leads to
 * VersionCheckAdmin. Every failed download ends in FailToConnect, which quits the app. A passed
 * check goes through OnAgreement to auto-login, a direct connection or the login buttons. Other
 * dialogs reach the panel through the static Instance to call OnFinishNaming or StartGame.
 */
using UnityEngine;
using System.Collections;

public class LogInPanel : ButtonClickHandler
{
	public enum ConnectServer
	{
		LOCAL = 0,
		TEST,
		REAL
	}

	public GameObject m_agreement;
	public GameObject m_logInButton;
	public GameObject m_guestLogInButton;
	public UILabel m_messageLabel;
	public string m_clientVersion;
	public ConnectServer m_connectServer;

	private static LogInPanel m_instance;

	/// <summary>
	/// The instance is registered at construction, so Instance points at the most recently
	/// constructed panel even before Awake runs.
	/// </summary>
	public LogInPanel()
	{
		m_instance = this;
	}

	public static LogInPanel Instance
	{
		get
		{
			return m_instance;
		}
	}

	private string m_versionURL = string.Empty;
	private string m_maintenanceURL = string.Empty;
	private string m_maintenanceTextURL = string.Empty;
	
	// Use this for initialization
	void Awake()
	{
		Application.targetFrameRate = 60;
		ApplicationManager.Instance.Blank();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		SoundManager.Instance.PlayBGM("bgm_login");
		// Each URL uses the host saved under the ServerHost preference when there is one,
		// otherwise the built-in default for the chosen server.
		switch(m_connectServer)
		{
		case ConnectServer.LOCAL:
			m_versionURL = "http://" + PlayerPrefs.GetString("ServerHost", "192.168.0.37") + "/kittyrush/version.txt";
			m_maintenanceURL = "http://" + PlayerPrefs.GetString("ServerHost", "192.168.0.37") + "/kittyrush/maintenance.txt";
			m_maintenanceTextURL = "http://" + PlayerPrefs.GetString("ServerHost", "192.168.0.37") + "/kittyrush/maintenance_notice.txt";
			break;
		case ConnectServer.TEST:
			m_versionURL = "http://" + PlayerPrefs.GetString("ServerHost", "203.0.113.10") + ":82/kittyrush/version.txt";
			m_maintenanceURL = "http://" + PlayerPrefs.GetString("ServerHost", "203.0.113.10") + ":82/kittyrush/maintenance.txt";
			m_maintenanceTextURL = "http://" + PlayerPrefs.GetString("ServerHost", "203.0.113.10") + ":82/kittyrush/maintenance_notice.txt";
			break;
		case ConnectServer.REAL:
			m_versionURL = "http://" + PlayerPrefs.GetString("ServerHost", "203.0.113.20") + ":82/kittyrush/version.txt";
			m_maintenanceURL = "http://" + PlayerPrefs.GetString("ServerHost", "203.0.113.20") + ":82/kittyrush/maintenance.txt";
			m_maintenanceTextURL = "http://" + PlayerPrefs.GetString("ServerHost", "203.0.113.20") + ":82/kittyrush/maintenance_notice.txt";
			break;
		}
	}

	void Start()
	{
		RegisterButtonClickFuntion(m_logInButton, OnClickLogInButton);
		RegisterButtonClickFuntion(m_guestLogInButton, OnClickGuestLogInButton);
		// Lets the network client write status text into this panel's label; OnDestroy removes it
		// again.
		ApplicationManager.Instance.m_gameNetClient.m_showNetworkMessage = ShowMessage;
		StartCoroutine(WebAccess());
	}

	IEnumerator WebAccess()
	{
		yield return new WaitForSeconds(1.0f);
		m_messageLabel.gameObject.SetActive(true);
		ShowMessage(LocalizationManager.Instance.GetText("버전 체크 중..."));

		yield return new WaitForSeconds(0.9f);


		// The random nocache value (1 to 99999, since the upper bound is exclusive) makes each
		// request URL differ, so a cached copy of the flag file is not reused.
		string mainUrl = string.Format("{0}?nocache={1}", m_maintenanceURL, Random.Range(1, 100000));

		string textFile = DownloadTextFile(mainUrl);
		if(textFile == null)
		{
			StartCoroutine(FailToConnect());
		}
		else
		{
			// "0" goes straight to the version check. "1" shows the notice text, then runs the
			// version check. "2" shows the maintenance text, then runs VersionCheckAdmin. Any
			// other content starts nothing further, and the panel stays on the version-check
			// message.
			if(textFile == "0")
			{
				yield return null;
				StartCoroutine(VersionCheck());
			}
			else if(textFile == "1")
			{
				yield return null;
				StartCoroutine(MaintenanceNoticeText());
			}
			else if(textFile == "2")
			{
				yield return null;
				StartCoroutine(MaintenanceText());
			}
		}
	}

	/// <summary>
	/// Compares the version parts in order until they differ, then quits unless the client's
	/// differing part is the larger one. With server 1.2.3 and client 1.2.4, the loop stops at 3
	/// against 4, so the agreement step runs. Equal versions end with equal numbers and quit.
	/// </summary>
	IEnumerator VersionCheckAdmin()
	{
		m_logInButton.SetActive(false);
		m_guestLogInButton.SetActive(false);
		
		string url = string.Format("{0}?nocache={1}", m_versionURL, Random.Range(1, 10000));
		
		string textFile = DownloadTextFile(url);
		if(textFile == null)
		{
			StartCoroutine(FailToConnect());
			yield break;
		}
		else
		{
			bool isNext = true;
			
			//파싱
			string[] webData = System.Text.RegularExpressions.Regex.Split(textFile, "\r\n"); 
			
			string[] versionText_server = webData[0].Split('.');
			string[] iOSReviewVersion = webData[1].Split('.');
			
			string[] versionText_client = m_clientVersion.Split('.');
			
			string downLoadURL = webData[4]; 
			string reviewURL = webData[5];
			
			MAndroidManager.Instance.SetDowndLoadURL(downLoadURL);
			MAndroidManager.Instance.SetReviewURL(reviewURL);
			
			if(isNext == true)
			{
				int serverVersion = 0;
				int clientVersion = 0;
				for(int i = 0; i < 3 && serverVersion == clientVersion; i++)
				{
					serverVersion = int.Parse(versionText_server[i]);
					clientVersion = int.Parse(versionText_client[i]);
				}
				
				if (serverVersion >= clientVersion)
				{
					isNext = false;
					ApplicationManager.Instance.OnQuitApplication();
					yield break;
				}
			}
			
			if(isNext)
			{
				ShowAgreement();
			}
		}
	}

	/// <summary>
	/// The file's lines are read by index: 0 server version, 1 iOS review version, 2 review host, 3
	/// review port, 4 download URL, 5 review URL, 6 Android review version.
	/// </summary>
	IEnumerator VersionCheck()
	{
		m_logInButton.SetActive(false);
		m_guestLogInButton.SetActive(false);

		string url = string.Format("{0}?nocache={1}", m_versionURL, Random.Range(1, 10000));
		
		string textFile = DownloadTextFile(url);
		if(textFile == null)
		{
			StartCoroutine(FailToConnect());
		}
		else
		{
			bool isNext = true;
			
			//파싱
			string[] webData = System.Text.RegularExpressions.Regex.Split(textFile, "\r\n"); 
			
			string[] versionText_server = webData[0].Split('.');
			string[] iOSReviewVersion = webData[1].Split('.');

			string[] versionText_client = m_clientVersion.Split('.');

			string downLoadURL = webData[4]; 
			string reviewURL = webData[5];

			string[] androidReviewVersion = webData[6].Split('.');

			MAndroidManager.Instance.SetDowndLoadURL(downLoadURL);
			MAndroidManager.Instance.SetReviewURL(reviewURL);

			if(isNext == true)
			{
				// Only the first two parts force an update. With server 1.2.0 and client 1.1.5,
				// the second part gives 2 against 1. The player is then told to install the new
				// version and sent to the download page, and the app quits.
				for(int i = 0; i < 2; i++)
				{
					if (int.Parse(versionText_server[i]) > int.Parse(versionText_client[i]))
					{
						isNext = false;
						IEnumerator dialog = PopupDialogManager.Instance.AddModalDialogAsync(new ModalDialogInfo(LocalizationManager.Instance.GetText("최신버전을 설치해 주세요."), null, null, ModalDialogInfo.ButtonType.OK_ONLY));
						// Stepping the dialog's enumerator inline makes this coroutine wait until
						// the player closes the dialog.
						while(dialog.MoveNext())
						{
							yield return dialog.Current;
						}
						GoDownLoad();
						yield return null;
						ApplicationManager.Instance.OnQuitApplication();
					}

				}
			}

			if (isNext == true)
			{
				if (int.Parse(versionText_server[2]) > int.Parse(versionText_client[2]))
				{
				}
			}

			if(isNext == true)
			{
				// Review mode turns on only when all three parts of the Android review version
				// equal the client version.
				bool isEquls = true;
				for(int i = 0; i < 3; i++)
				{
					if (int.Parse(androidReviewVersion[i]) != int.Parse(versionText_client[i]))
					{
						isEquls = false;
					}
				}
				
				if (isEquls)
				{
					MAndroidManager.Instance.CallStatic("SetTestServer", string.Empty, string.Empty, string.Empty);
					ApplicationManager.Instance.m_gameNetClient.m_isAndroidReview = true;
					string cleanString = System.Text.RegularExpressions.Regex.Replace(webData[2], "[^a-zA-Z0-9.\\-]", "");
					ApplicationManager.Instance.m_gameNetClient.m_iosReviewIPEndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(cleanString), int.Parse(webData[3]));
				}
			}
			
			if(isNext)
			{
				ShowAgreement();
			}
		}
	}

	IEnumerator MaintenanceNoticeText()
	{
		string url = string.Format("{0}?nocache={1}", m_maintenanceTextURL, Random.Range(1, 10000));
		
		string textFile = DownloadTextFile(url);
		if(textFile == null)
		{
			StartCoroutine(FailToConnect());
		}
		else
		{
			yield return null;
			PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(textFile, FinishMainTenanceNoticeText, null, ModalDialogInfo.ButtonType.OK_ONLY));
		}
	}
	
	void FinishMainTenanceNoticeText()
	{
		StartCoroutine(VersionCheck());
	}

	IEnumerator MaintenanceText()
	{
		string url = string.Format("{0}?nocache={1}", m_maintenanceTextURL, Random.Range(1, 10000));
		
		string textFile = DownloadTextFile(url);
		if(textFile == null)
		{
			StartCoroutine(FailToConnect());
		}
		else
		{
			yield return null;
			PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(textFile, FinishMainTenanceText, null, ModalDialogInfo.ButtonType.OK_ONLY));
		}
	}

	void FinishMainTenanceText()
	{
		StartCoroutine(VersionCheckAdmin());
	}

	/// <summary>
	/// Downloads synchronously, so the frame waits for the request, and decodes the bytes as UTF-8.
	/// Any exception returns null, which every caller treats as a connection failure.
	/// </summary>
	string DownloadTextFile(string url)
	{
		string uploadURL = string.Format("{0}?nocache={1}", url , Random.Range(1, 10000));
		
		System.Net.WebClient client = new System.Net.WebClient();
		
		try
		{
			byte[] data = client.DownloadData(uploadURL);
			string textFile = System.Text.Encoding.UTF8.GetString(data);
			return textFile;
		}
		catch
		{
			return null;
		}
	}

	IEnumerator FailToConnect()
	{
		// The quit happens only after the player dismisses the network warning.
		IEnumerator dialog = PopupDialogManager.Instance.AddModalDialogAsync(new ModalDialogInfo(LocalizationManager.Instance.GetText("네트워크가 불안정합니다.\n네트워크를 확인해 주시고\n게임을 다시 실행해 주세요."), null, null, ModalDialogInfo.ButtonType.OK_ONLY));
		while(dialog.MoveNext())
		{
			yield return dialog.Current;
		}
		ApplicationManager.Instance.OnQuitApplication();	
	}

	private void GoDownLoad()
	{
		MAndroidManager.Instance.AndroidGoDownLoad();
	}

	// Update is called once per frame
	void Update()
	{
	}

	private void ShowAgreement()
	{
		OnAgreement(true);
	}

	/// <summary>
	/// false quits the application. true records IS_AGREEMENT and picks a login path: auto-login
	/// waits in StartWeiboLogin, an existing login with user data connects at once, and otherwise
	/// the login buttons appear.
	/// </summary>
	public void OnAgreement(bool value)
	{
		m_agreement.SetActive(false);
		if(value == true)
		{
			PlayerPrefs.SetInt("IS_AGREEMENT", 1);
			ShowLoginButton(false);
			if(WeiboManager.Instance.isAutoLogin == true)
			{
				StartCoroutine(StartWeiboLogin());
			}
			else
			{
				if(WeiboManager.Instance.isLogin == true && WeiboManager.Instance.isHaveWeiboUserData == true)
				{
					ApplicationManager.Instance.m_gameNetClient.ConnectAll();
				}
				else
				{
					ShowLoginButton(true);
				}
			}
		}
		else
		{
			ApplicationManager.Instance.OnQuitApplication();
		}
	}

	/// <summary>
	/// Polls once per frame until WeiboManager reports both a login and its user data, then
	/// connects. A failed login reported first brings the buttons back and stops polling.
	/// </summary>
	IEnumerator StartWeiboLogin()
	{
		while(WeiboManager.Instance.isLogin == false || WeiboManager.Instance.isHaveWeiboUserData == false)
		{
			if(WeiboManager.Instance.isLoginFalse == true)
			{
				ShowLoginButton(true);
				yield break;
			}
			yield return null;
		}
		ApplicationManager.Instance.m_gameNetClient.ConnectAll();
	}

	/// <summary>
	/// The buttons and the message label are never shown together.
	/// </summary>
	public void ShowLoginButton(bool value)
	{
		if(value)
		{
			m_logInButton.SetActive(true);
			m_guestLogInButton.SetActive(true);
			m_messageLabel.gameObject.SetActive(false);
		}
		else
		{
			m_logInButton.SetActive(false);
			m_guestLogInButton.SetActive(false);
			m_messageLabel.gameObject.SetActive(true);
		}
	}

	void OnDestroy()
	{
		ApplicationManager.Instance.m_gameNetClient.m_showNetworkMessage = null;
	}

	private void OnClickLogInButton()
	{
		ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.fristTimeExperience, "login_button", "facebook");

		PanelManager.Instance.SetLoadingPanel(true);
		
		ShowMessage(LocalizationManager.Instance.GetText("서버 접속 중이다냥"));
		ShowLoginButton(false);
		WeiboManager.Instance.Login();
		StartCoroutine(StartWeiboLogin());
	}

	/// <summary>
	/// Ignored while the panel is inactive in the hierarchy.
	/// </summary>
	public void OnLogInFalse()
	{
		if (gameObject.activeInHierarchy == false)
		{
			return;
		}
		PanelManager.Instance.SetLoadingPanel(false);
		ShowLoginButton(true);
	}

	private void GuestLogin()
	{
		ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.fristTimeExperience, "login_button", "start");

		ShowMessage(LocalizationManager.Instance.GetText("서버 접속 중..."));
		ShowLoginButton(false);
		ApplicationManager.Instance.m_gameNetClient.ConnectAll();
	}

	private void OnClickGuestLogInButton()
	{
		GuestLogin();
	}

	private void ShowMessage(string text)
	{
		m_messageLabel.text = text;
	}

	public void OnFinishNaming()
	{
		PlayerPrefs.SetInt("TUTORIAL", 1);
		ApplicationManager.Instance.ChangeScene(ApplicationManager.SceneType.GameLoading, null);
	}

	/// <summary>
	/// A player who has not completed the tutorial mission gets the cut scene instead of the lobby.
	/// </summary>
	public void StartGame()
	{
		if(ApplicationManager.Instance.m_gameNetClient.m_missions.IsCompleteTutorialMission() == false)
		{
			PanelManager.Instance.GetGameObjectInHierachy("CutScenePrefab").SetActive(true);
		}
		else
		{
			ApplicationManager.Instance.ChangeScene(ApplicationManager.SceneType.Lobby, null);
		}
	}
}
