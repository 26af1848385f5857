/*
 * When enabled, fades m_fadeScreen's alpha from 0 to 1 over about two seconds, starts the
 * sequencer, hides the login panel and starts the cut-scene music. A left click or the end of the
 * sequence calls OnSkip, which stops the music, sets the tutorial flag and loads the game-loading
 * scene.
 */
using UnityEngine;
using System.Collections;

public class CutScene : MonoBehaviour {

	public USSequencer m_cutScene;
	public tk2dSprite m_fadeScreen;
	public GameObject m_loginPanel;
	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		StartCoroutine( StartCutScene() );
	}
	
	void OnDisable()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator StartCutScene()
	{
		float alpha = 0f;
		do
		{
			m_fadeScreen.color = new Color(1.0f,1.0f,1.0f,alpha);
			alpha += Time.deltaTime * 0.5f;
			yield return null;
			
		}while(alpha < 1.0f);
		
		alpha = 1.0f;
		m_fadeScreen.color = new Color(1.0f,1.0f,1.0f,alpha);
		yield return new WaitForSeconds(0.5f);
		
		m_cutScene.Play ();
		m_loginPanel.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		SoundManager.Instance.PlayBGM( "bgm_cut" );
		while( m_cutScene.IsPlaying ) {
			yield return null;
			// The fade screen is cleared each frame while the sequence plays.
			m_fadeScreen.color = new Color(1.0f,1.0f,1.0f,0f);
			if(Input.GetKeyDown(KeyCode.Mouse0))
			{
				OnSkip();
			}
		}
		OnSkip();
	}
	
	void OnSkip()
	{
		
		SoundManager.Instance.StopBGM();
		// Also ends StartCutScene, since OnSkip is called from inside it.
		StopAllCoroutines();
		m_cutScene.Pause();
		
		//この時튜토리얼フラグを立てる
		PlayerPrefs.SetInt( "TUTORIAL", 1 );
		ApplicationManager.Instance.ChangeScene(ApplicationManager.SceneType.GameLoading);
	}
}
