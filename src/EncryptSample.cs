/*
 * Inlined test of the same shadow-copy check as EncryptLong. A coroutine adds 23300 each frame
 * after verifying the decrypted copy, until a mismatch or Tab ends the loop. Pressing B overwrites
 * m_value without touching the copy, so the next frame logs both values and stops.
 */
using UnityEngine;
using System.Collections;
using System ;
using VallaDor ;

public class EncryptSample : MonoBehaviour
{
	private uint[] m_cryptKey = { 0x00000000U, 0x00000000U, 0x00000000U, 0x00000000U };
	 
	private long m_value = 0 ;
	private byte[] m_checkValue ;
	
	void Start ()
	{
		StartCoroutine( AddCoinCoroutine() ) ;
	}
	
	bool end = false ;
	
	IEnumerator AddCoinCoroutine()
	{
		while( end == false)
		{
			AddCoin( 23300) ;
			yield return null ;
		}
		
		yield return null ;
	}
	
	void AddCoin( long value)
	{
		long beforeValue = 0 ;
		
		if( m_checkValue != null)
		{
			beforeValue = GetReturnValue( m_checkValue) ;
		}
		
		// First call only: no copy exists yet, so the value is stored without a check.
		if( m_value == 0 && m_checkValue == null)
		{
			m_value = 0 ;
			AddValue( value) ;
			UnityEngine.Debug.Log( "첫값 셋팅 " + value) ;
		}
		else if ( m_value == beforeValue)
		{
			AddValue( value) ;
			UnityEngine.Debug.Log( "확인후 맞음 " + m_value) ;
		}	
		else
		{
			UnityEngine.Debug.Log( "뭐가 이상해 m_value : " + m_value + " beforeValue : " + beforeValue) ;
			end = true ;
		}
	}
	
	void AddValue( long value)
	{
		m_value += value ;
		byte[] check =  BitConverter.GetBytes( m_value) ;
		CryptTEA.EncryptSimple( check, 0, 8, m_cryptKey) ;
		
		m_checkValue = check ;
	}
	
	private long GetReturnValue( byte[] value)
	{
		byte[] check = ( byte[]) value.Clone() ;
		
		CryptTEA.DecryptSimple( check, 0, 8, m_cryptKey) ;
		
		return BitConverter.ToInt64( check, 0) ;
	}
	
	void Update ()
	{
		if( Input.GetKeyDown(KeyCode.Tab))
		{
			end = true ;
		}
		
		if( Input.GetKeyDown( KeyCode.B))
		{
			m_value = 2000000 ;
		}
	}
}
