/*
 * Shows a fading splash image while the next scene in build order loads in the background. Two
 * coroutines work together through flags. The loader holds scene activation until the splash sets
 * isEndSplash, and the splash waits for isLoadingEnd before fading out. This way the switch
 * happens only when both loading and the splash are done.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour
{
	public tk2dSprite m_splash;
	private AsyncOperation m_async;
	
	private bool isLoadingStart= false;
	private bool isEndSplash = false;
	private bool isLoadingEnd = false;
	
	public Splash()
	{
	}
	
	void OnEnable()
	{
		StartCoroutine( LoadGamePlay() );
	}
	
	IEnumerator LoadGamePlay()
	{
		// isLoadingStart makes later OnEnable calls skip the load, so only one async load is
		// started.
		if( ! isLoadingStart )
		{
			isLoadingStart = true;
			
			yield return new WaitForSeconds(0.5f);
			
			m_async = Application.LoadLevelAsync(Application.loadedLevel + 1);
			m_async.allowSceneActivation = false;
			
			// With allowSceneActivation false, Unity stops reporting progress at 0.9, so reaching
			// 0.9 means the scene is ready to activate.
			while (m_async.progress < 0.9f)
			{
				yield return null;
			}
			isLoadingEnd = true;
			
			while(! isEndSplash )
			{
				yield return null;
			}
			
			
			m_async.allowSceneActivation =true;
			yield return m_async;
		}
	}
	
	void Start()
	{
	   StartCoroutine("ShowSplash");
	}
	
	IEnumerator ShowSplash()
	{
		float alpha = 0;
		
		m_splash.color = new Color( 1,1,1, alpha );
		
		// Alpha rises by 0.1 every 0.02 seconds, about ten steps, and is then forced to exactly 1.
		while( alpha < 1 )
		{
			yield return new WaitForSeconds( 0.02f );
			
			m_splash.color = new Color( 1 , 1 ,1 , alpha);
			alpha += 0.1f;
		}
		
		
		m_splash.color = new Color( 1 ,1 , 1 , 1);
		yield return new WaitForSeconds(1.0f);
		
		
		int time = 0;
		
		// Holds the full image for up to 60 frames, ending early on a mouse or touch press.
		while( time < 60 )
		{
			if( Input.GetKeyDown(KeyCode.Mouse0) )
			{
				break;
			}
			yield return new WaitForEndOfFrame();
			time ++;
		}
		
		// The fade-out waits for loading, so a slow load keeps the splash fully visible.
		while(!isLoadingEnd)
		{
			yield return null;
		}
		
		while( alpha > 0 )
		{
			yield return new WaitForSeconds( 0.02f );
			
			m_splash.color = new Color( 1 , 1 ,1 , alpha);
			alpha -= 0.1f;
		}
		
		m_splash.color = new Color( 1 , 1 , 1 , 0);
		
		// Setting this flag releases LoadGamePlay to activate the loaded scene.
		isEndSplash =true;
	}
}
