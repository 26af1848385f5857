/*
 * Pause menu: resume continues time and hides the menu, restart resets time and loads the
 * game-loading scene, and the main button gives up the game. The main button is hidden whenever
 * the menu opens during a tutorial.
 */
using UnityEngine;

public class PuaseDialog : ButtonClickHandler
{
	public GameObject m_gameButton;
	public GameObject m_regameButton;
	public GameObject m_mainButton;

	void Start()
	{
		RegisterButtonClickFuntion( m_gameButton, OnGameButton );
		RegisterButtonClickFuntion( m_regameButton, OnReGameButton );
		RegisterButtonClickFuntion( m_mainButton, OnMainButton );
	}

	/// <summary>
	/// Runs on each activation, so the tutorial check follows the current game state.
	/// </summary>
	void OnEnable()
	{
		if( GameManager.Instance.m_isTutorial )
		{
			m_mainButton.SetActive( false );
		}
		else
		{
			m_mainButton.SetActive( true );
		}
	}


	// Update is called once per frame
	void Update ()
	{
	}

	public void OnGameButton()
	{
		TimeManager.Instance.OnResume();
		gameObject.SetActive( false );
	}

	public void OnReGameButton()
	{
		TimeManager.Instance.ReStartGame();
		ApplicationManager.Instance.ChangeScene( ApplicationManager.SceneType.GameLoading, null );
	}

	public void OnMainButton()
	{
		ApplicationManager.Instance.OnGiveupGame();
	}
}
