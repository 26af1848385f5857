// The start: the engine's part and no more. It registers the two scenes the game starts in, sets the
// server host, loads scene 0 and runs the player loop until the Lobby scene loads or the game quits.
using System;
using UnityEngine;

public static class GameStart
{
	// The first two scenes of the build, holding what the scene files would.
	public static void RegisterScenes()
	{
		EngineHost.RegisterScene(0, "Splash", () =>
		{
			GameObject splash = new GameObject("Splash");
			splash.AddComponent<Splash>().m_splash = Child(splash, "SplashSprite", true).AddComponent<tk2dSprite>();
		});
		EngineHost.RegisterScene(1, "Login", () =>
		{
			GameObject panel = new GameObject("LogInPanel");
			LogInPanel login = panel.AddComponent<LogInPanel>();
			login.m_agreement = Child(panel, "Agreement", true);
			login.m_logInButton = Button(panel, "LogInButton");
			login.m_guestLogInButton = Button(panel, "GuestLogInButton");
			login.m_messageLabel = Child(panel, "MessageLabel", false).AddComponent<UILabel>();
			login.m_clientVersion = "1.0.0";
			login.m_connectServer = LogInPanel.ConnectServer.TEST;
		});
	}

	// Loads scene 0 and runs frames; the guest login button is pressed, as a touch would, once it shows.
	// What the screen would show, the scene and the login message, goes to the log. A dialog that waits
	// for the player (the game's own failure messages) is logged and ends the run: the start plays no further.
	public static bool Run(double timeoutSeconds)
	{
		bool pressed = false;
		string scene = null, message = null;
		Application.LoadLevel(0);
		return EngineHost.RunUntil(() =>
		{
			if (scene != Application.loadedLevelName) Debug.Log("Start: scene " + (scene = Application.loadedLevelName));
			if (LogInPanel.Instance != null && LogInPanel.Instance.m_messageLabel.text != message) Debug.Log("Start: the login message shows " + (message = LogInPanel.Instance.m_messageLabel.text));
			if (!pressed && LogInPanel.Instance != null && LogInPanel.Instance.m_guestLogInButton.activeInHierarchy)
			{
				pressed = true;
				Debug.Log("Start: pressing the guest login button");
				LogInPanel.Instance.m_guestLogInButton.SendMessage("OnClick");
			}
			PopupDialogManager popups = UnityEngine.Object.FindObjectOfType(typeof(PopupDialogManager)) as PopupDialogManager;
			if (popups != null && popups.m_modalDialogs != null && popups.m_modalDialogs.Count > 0)
			{
				Debug.Log("Start: a dialog shows " + popups.m_modalDialogs.First.Value.m_info);
				return true;
			}
			return Application.loadedLevelName == "Lobby";
		}, timeoutSeconds) && Application.loadedLevelName == "Lobby";
	}

	static GameObject Child(GameObject parent, string name, bool active)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
	}

	static GameObject Button(GameObject parent, string name)
	{
		GameObject button = Child(parent, name, false);
		button.AddComponent<BoxCollider>();
		button.AddComponent<ButtonClickListener>();
		return button;
	}

	static int Main(string[] args)
	{
		PlayerPrefs.SetString("ServerHost", args.Length > 0 ? args[0] : "127.0.0.1");
		RegisterScenes();
		bool lobby = Run(120);
		Debug.Log(lobby ? "Start: the Lobby scene is loaded" : "Start: stopped before the Lobby scene (" + Application.loadedLevelName + ")");
		return lobby ? 0 : 1;
	}
}
