/*
 * Caches textures by URL and downloads them one at a time. Load returns a cached texture, or
 * queues the URL and returns null. Update starts the next queued download whenever none is
 * running, and DownLoadImage stores the result and frees the slot. A failed download caches null
 * under its URL, so later Load calls return null without queuing it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PicturePool : MonoBehaviour {

	private static PicturePool m_instance;

	/// <summary>
	/// Returns an existing PicturePool in the scene or creates one. Awake keeps it alive across
	/// scene loads.
	/// </summary>
	public static PicturePool Instance
	{
		get
		{
			if ( m_instance == null )
			{
				m_instance = FindObjectOfType( typeof( PicturePool ) ) as PicturePool;
				
				if ( m_instance == null )
				{
					m_instance = new GameObject("PicturePool", typeof( PicturePool )).GetComponent<PicturePool>();
				}
			}
			
			return m_instance;
		}
	}
	
	void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	string m_currentDownLoadingURL = string.Empty;	
	List<string> m_addDownLoadURLList = new List<string>();                        
	
	Dictionary<string, Texture2D> m_pictureList = new Dictionary<string, Texture2D>();
	
	// Update is called once per frame
	void Update ()
	{		
		// An empty current URL means no download is running.
		if(m_currentDownLoadingURL == string.Empty)
		{			
			foreach(string url in m_addDownLoadURLList)
			{
				m_currentDownLoadingURL = url;
				// Only the first queued URL is taken. The loop breaks right after Remove, so
				// enumeration never continues over the changed list.
				m_addDownLoadURLList.Remove(url);
				StartCoroutine(DownLoadImage());
				break;			
			}
		}		
	}
	
	public void Save( string url, Texture2D texture )
	{
		if( !m_pictureList.ContainsKey(url))
		{
			m_pictureList.Add( url, texture );
		}
		else
		{
			m_pictureList[url] = texture;
		}
	}
	
	public Texture2D Load( string url )
	{
		if( url == null || url == string.Empty ) return null;
		
		if( m_pictureList.ContainsKey(url) )
		{
			return m_pictureList[url];
		}
		else
		{						
			// This skips URLs that are already queued or downloading, so repeated Load calls queue
			// each URL once.
			if(!m_addDownLoadURLList.Contains(url) && m_currentDownLoadingURL != url)
			{
				m_addDownLoadURLList.Add(url);
			}
        	return null;
		}		
	}
	
	IEnumerator DownLoadImage()
	{
		WWW www = new WWW(m_currentDownLoadingURL);
		// The coroutine waits here until the request finishes or fails.
		yield return www;
		
		if( www.error != null )
        {
            Debug.Log("load failed");
            www.Dispose();
            Save(m_currentDownLoadingURL, null);
            // Clearing the URL lets Update start the next queued download on the following frame.
            m_currentDownLoadingURL = string.Empty;
        }
        else
        {
            Texture2D tex = www.texture;
            www.Dispose();
            Save(m_currentDownLoadingURL, tex);
            m_currentDownLoadingURL = string.Empty;
        }		
	}
}
