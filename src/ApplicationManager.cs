/*
 * A persistent controller that owns the two network clients and the player info, pumps both
 * clients every frame, handles Escape according to the current scene, and drives asynchronous
 * scene changes. ChangeScene sets a busy flag and stores one callback. The LoadScene coroutine
 * then loads the level, picks its music, frees unused assets, resets time scale, runs and clears
 * the callback, and clears the flag. Each arrival in the Lobby raises m_count and restarts the
 * lobby popups; a change to Login zeroes the count and asks the game client to log out. Pausing
 * the app during GamePlay takes the same pause path as Escape.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ApplicationManager : MonoBehaviour 
{
	/// <summary>
	/// Cached singleton, filled lazily by Instance rather than by Awake.
	/// </summary>
	private static ApplicationManager m_instance=null;

    /// <summary>
    /// Runs when the component is constructed, so the clients and player info exist before Awake
    /// and before any scene loads.
    /// </summary>
    protected ApplicationManager()
    {
        this.m_blockMessage = string.Empty;
        this.m_gatewayNetClient = new GatewayNetClient();
        this.m_gameNetClient    = new GameNetClient();
		this.m_playerInfoEx     = new PlayerInfoEx();
    }

    public GatewayNetClient m_gatewayNetClient { get; protected set; }
    public GameNetClient m_gameNetClient { get; protected set; }
	public PlayerInfoEx m_playerInfoEx { get; protected set; }
	public AsyncOperation m_async { get; internal set; }
    public string m_blockMessage { get; set; }

	private string m_version = "1.0.0";
	public string GetVersion()
	{
		return m_version;
	}

    /// <summary>
    /// Returns the cached instance, else the first one found in the scene, else a new GameObject
    /// with this component; that new object's Awake then keeps it across scene loads.
    /// </summary>
    public static ApplicationManager Instance
	{ 
		get
		{ 
			if (m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(ApplicationManager)) as ApplicationManager;
				if (m_instance == null)
				{
					m_instance = new GameObject("ApplicationManager",typeof(ApplicationManager) ).GetComponent<ApplicationManager>();
				}
			}
			return m_instance; 
		}
	}
	
	/// <summary>
	/// While false, HandleLog is never registered and ShowDebug logs nothing, so the OnGUI label
	/// stays empty.
	/// </summary>
	private bool isDebug = false;
    private string m_errorString = string.Empty;
    private int    m_errorCount  = 0;
	void Awake()
    {
        if (isDebug)
        {
			Application.RegisterLogCallback(HandleLog);
        }
		
		Application.targetFrameRate = 60;
		// Keeps this object, and the network clients it pumps in LateUpdate, alive through every
		// ChangeScene load.
		DontDestroyOnLoad(this.gameObject);

		m_count = 0;
		MAndroidManager.Instance.gameObject.SetActive(true);
    }

    /// <summary>
    /// Keeps only the first three errors: the post-increment compares the old count, so counts 0, 1
    /// and 2 pass. Format argument 0 is the old text and it goes last, so the newest error shows on
    /// top in OnGUI.
    /// </summary>
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Error)
        {
            if (this.m_errorCount++ < 3)
            {
				m_errorString = string.Format("{1}\n{2}\n\n{0}", m_errorString, logString, stackTrace);
            }
        }
    }
	
	void OnGUI()
    {
        GUI.color = Color.red;
		GUILayout.Label(m_errorString, GUILayout.Width(600));
    }

	void Start () 
	{
    
	}
	
	void Update ()
    {
		if (Input.GetKeyDown (KeyCode.Escape))
        {
            // An open dialog takes Escape first; the scene switch below runs only when no dialog
            // is active.
            if (PopupDialogManager.Instance.m_currentDialog != null && PopupDialogManager.Instance.m_currentDialog.activeInHierarchy)
            {
                // A ModalDialog is answered as No; any other dialog is closed through its
                // UIEffectPop, which it must then carry.
                ModalDialog info = PopupDialogManager.Instance.m_currentDialog.GetComponent<ModalDialog>();
                if (info != null)
                {
                    info.OnClickNoButton();
                }
                else
                {
                    PopupDialogManager.Instance.m_currentDialog.GetComponent<UIEffectPop>().OnCloseDialog();
                }
                return;
            }
            else
            {
                switch (Application.loadedLevelName)
                {
                    case "Login":

                        // The session is ended before the quit prompt; choosing No starts it again
                        // through BrixStartSession.
                        ADBrixManager.Instance.BrixEndSession();
				
                        PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("게임을 종료하시겠습니까?"),
                            new ModalDialog.OnYesFunction(OnQuitApplication),
                            new ModalDialog.OnNoFunction(ADBrixManager.Instance.BrixStartSession),
                            ModalDialogInfo.ButtonType.NORMAL));

                        break;
                    case "GamePlay":
			
                        OnGamePause();
                        break;
                    case "Lobby":
				
                        // In the lobby, Escape is ignored while the Loading panel or the lobby
                        // tutorial is showing, or when PanelManager handles the key itself; only
                        // after all three checks is EndPopup shown.
                        GameObject obj = PanelManager.Instance.GetGameObjectInHierachy("Loading");
                        if (obj != null)
                        {
                            if (obj.activeInHierarchy)
                            {
                                return;
                            }
                        }
				
                        if (LobbyTutorial.Instance.gameObject.activeInHierarchy)
                        {
                            return;
                        }
				
                        if (PanelManager.Instance.OnBackKeyDown ())
                        {
                            return;
                        }
				
                        PanelManager.Instance.GetGameObjectInHierachy("EndPopup").SetActive(true);

                        break;
                    default:
                        break;
                }
            }
		}
	}

    void OnDestroy()
    {
        MAndroidManager.Instance.OnSetOverTime();
    }

    public void ShowDebug(string text)
    {
        if (isDebug)
        {
            Debug.Log (text);
        }
    }

	public string GetApplicationLoadedLevelName()
	{
		return Application.loadedLevelName;
	}

    /// <summary>
    /// Receives the inverse of the pause flag. Only losing play during GamePlay does anything, by
    /// pausing and showing the pause dialog; the resume cases are empty.
    /// </summary>
    private void OnApplicationPlay(bool value)
    {
        if (value)
        { // 게임이 재개됨
            switch (Application.loadedLevelName)
            {
                case "Lobby":
					
                    break;
                case "GamePlay":
					
                    break;
            }
        }
        else
        { // 게임이 중지됨
            switch (Application.loadedLevelName)
            {
                case "GamePlay":
				
                    OnGamePause();

                    break;
            }
        }
    }

    public void OnApplicationFocus(bool value)
    {
    }

    public void OnApplicationPause(bool value)
    {
        OnApplicationPlay (!value);
    }

    public void OnOpenMarket()
    {
        Application.OpenURL("market://details?id=com.example.game");
    }
	
	public void OnQuitApplication()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Game and timer are paused before the dialog is shown.
	/// </summary>
	public void OnGamePause()
	{
		GameManager.Instance.OnPause();
		TimeManager.Instance.OnPause();

		GameManager.Instance.ShowPauseDialog ();
	}
	
	public void OnGiveupGame()
	{
		GameManager.Instance.EnterResultScene();
	}

	/// <summary>
	/// Pumps both clients once per frame, after every Update has run, with the gateway first.
	/// </summary>
	void LateUpdate()
	{
        m_gatewayNetClient.Update();
        m_gameNetClient.Update();
	}

    public void Blank()
    {
    }

#region Scene Change

	/// <summary>
	/// True from ChangeScene until LoadScene reaches the end of its cleanup.
	/// </summary>
	private bool m_isChangeScene = false;

	public delegate void ChangeSceneDelegate();
	private ChangeSceneDelegate m_changeSceneDelegate = null;

	public bool IsChangeScene()
	{
		return m_isChangeScene;
	}

	public enum SceneType
	{
        Login,
        Lobby,
        GameLoading,
        GamePlay,
        GameResult,
	}

	/// <summary>
	/// The load starts only when the enum's name differs from the loaded level name, e.g.
	/// SceneType.Lobby becomes "Lobby". A Login request resets m_count and logs out even when no
	/// load starts.
	/// </summary>
	public void ChangeScene(SceneType sceneType, ChangeSceneDelegate changeSceneDelegate = null)
	{
		m_isChangeScene = true;
		m_changeSceneDelegate = changeSceneDelegate;

		if (Application.loadedLevelName != ("" + sceneType))
		{
			StartCoroutine(LoadScene(sceneType));
		}

		//로비호출 횟수 초기화
		if(sceneType == SceneType.Login){
			m_count = 0;
			ApplicationManager.Instance.m_gameNetClient.RequestLogout();
		}
	}

	private IEnumerator LoadScene(SceneType sceneType)
	{
		m_async = null;
		// A scene type without a case here leaves m_async null. Yielding null only waits one frame and
		// loads no scene.
		switch (sceneType)
		{
		case SceneType.Login: m_async = Application.LoadLevelAsync("Login"); break;
		case SceneType.Lobby: m_async = Application.LoadLevelAsync("Lobby"); break;
		case SceneType.GameLoading: m_async = Application.LoadLevelAsync("GameLoading"); break;
		case SceneType.GamePlay: m_async = Application.LoadLevelAsync("GamePlay"); break;
		case SceneType.GameResult: m_async = Application.LoadLevelAsync("GameResult"); break;
		}

		// Waits for the load to finish, so music and cleanup act on the new scene.
		yield return m_async;

		// GamePlay has no case here, so its music is left unchanged.
		switch (sceneType)
		{
		case SceneType.Login:
			SoundManager.Instance.PlayBGM("bgm_login");
			break;
		case SceneType.Lobby:
			SoundManager.Instance.PlayBGM("bgm_lobby");
			break;
        case SceneType.GameLoading:
			SoundManager.Instance.StopBGM();
            break;
		case SceneType.GameResult:
			SoundManager.Instance.StopBGM();
			SoundManager.Instance.PlayBGM("bgm_result");
			break;
		}

		// Frees assets the old scene no longer references, forces a collection, and sets time
		// scale back to 1 so the new scene starts unscaled.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		Time.timeScale = 1.0f;

		// The callback runs once, after the scene is loaded, and is cleared so a later change
		// without one does not repeat it.
		if (m_changeSceneDelegate != null)
		{
			m_changeSceneDelegate();
			m_changeSceneDelegate = null;
		}

		m_isChangeScene = false;

		//로비 호출시 스탭수 확인
		if(sceneType == SceneType.Lobby){
			LobbyCheckStep();
		}
	}


	/// <summary>
	/// Counts lobby arrivals since Awake or the last change to Login; LobbyCheckStep raises it.
	/// </summary>
	public int m_count{get;set;}

	/// <summary>
	/// Requests friend linking, counts this lobby arrival, then restarts the lobby popup manager,
	/// in that order.
	/// </summary>
	void LobbyCheckStep()
	{
		MAndroidManager.Instance.RequestLinkFriend();

		//로비 재호출 실행
		m_count ++;
		
		//로비 재설정
		LobbyPopupManager.Instance.StartLobbyPopupManager();
	}
	

	
#endregion
	
}
