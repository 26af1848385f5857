/*
 * Gets or lazily creates one scene-wide instance: it searches loaded objects first and otherwise
 * creates a host GameObject. On Start it asks the Android bridge to run a static initializer with
 * three empty arguments.
 */
using UnityEngine;

public class BaiduManager : MonoBehaviour {

	private static BaiduManager m_instance ;

	public static BaiduManager Instance
	{
		get
		{
			if ( m_instance == null)
			{
				m_instance = FindObjectOfType( typeof(BaiduManager)) as BaiduManager;

				if ( m_instance == null)
				{
					m_instance = new GameObject("BaiduManager", typeof(BaiduManager)).GetComponent<BaiduManager>();
				}
			}

			return m_instance ;
		}
	}

	// Use this for initialization
	void Start () 
	{
		MAndroidManager.Instance.CallStatic( "BaiduInit", "", "", "") ;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
