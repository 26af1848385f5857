/*
 * Adds 23300 to an EncryptLong each frame through its + operator and logs it via ToString, until
 * Tab stops the coroutine.
 */
using UnityEngine;
using System.Collections;
using VallaDor ;

public class EncryptSample2 : MonoBehaviour
{
	EncryptLong m_coin = new EncryptLong() ;
	
	void Start ()
	{
		StartCoroutine( AddCoinCoroutine() ) ;
	}
	
	bool end = false ;
	
	IEnumerator AddCoinCoroutine()
	{
		while( end == false)
		{
			m_coin += 23300 ;
			UnityEngine.Debug.Log( m_coin) ;
			yield return null ;
		}
		
		yield return null ;
	}
	
	void Update ()
	{
		if( Input.GetKeyDown(KeyCode.Tab))
		{
			end = true ;
		}
	}
}
