/*
 * Guards a long counter with an encrypted shadow copy. Each accepted AddValue stores
 * CryptTEA.EncryptSimple of the new value in m_checkValue under one shared static key. The next
 * call decrypts that copy and compares it to m_value. A mismatch locks the object, reports the
 * value to the game server and asks the application to quit. CheckHack reruns the check by adding
 * zero, and the + operator goes through AddValue while the other operators read m_value directly.
 */
using System;
using VallaDor ;

public class EncryptLong
{
	private static uint[] m_cryptKey = { 0x00000000U, 0x00000000U, 0x00000000U, 0x00000000U };
	
	public long m_value {get; private set ;}
	private byte[] m_checkValue ;
	
	/// <summary>
	/// Only the constructor sets this to true. Once the mismatch path clears it, AddValue returns
	/// immediately for the life of the object.
	/// </summary>
	private bool isCanAddValue = true;
	
	public bool IsNonHacking()
	{
		return isCanAddValue ; 
	}
	
	public void CheckHack()
	{
		// 치팅을 체크해 서버로 보낸다.
		if( m_value == 0 )  { return ;}
		AddValue( 0 ) ;
		if ( isCanAddValue == false)
		{
			m_value = 0 ;
		}
	}
	
	public EncryptLong AddValue( long value)
	{
		if( isCanAddValue == false ) { return this ; }
		
		long beforeValue = 0 ;
		
		// 치팅을 체크해 서버로 보낸다.
		if( m_checkValue != null)
		{
			beforeValue = GetReturnValue( m_checkValue) ;
		}
		
		// First write has no copy to compare against, so it is accepted as is. For example, a new
		// object given AddValue(500) stores 500 and an encrypted 500.
		if( m_value == 0 && m_checkValue == null)
		{
			m_value += value ;
			byte[] check =  BitConverter.GetBytes( m_value) ;
			CryptTEA.EncryptSimple( check, 0, 8, m_cryptKey) ;
			
			m_checkValue = check ;
		}
		else if( m_value == beforeValue)
		{
			// The copy matches, so the sum is accepted and re-encrypted. For example, with 500
			// stored, AddValue(200) decrypts 500, matches, and stores 700 in both forms.
			m_value += value ;
			byte[] check =  BitConverter.GetBytes( m_value) ;
			CryptTEA.EncryptSimple( check, 0, 8, m_cryptKey) ;
			
			m_checkValue = check ;
		}
		else
		{
			isCanAddValue = false ;
			ApplicationManager.Instance.m_gameNetClient.RequestHacking( string.Format( "{0}값을 강재로 넣었습니다.", this.m_value)) ;
			ApplicationManager.Instance.OnQuitApplication() ;
			
			m_value = 0 ;
		}
		
		return this ;
	}
	
	private long GetReturnValue( byte[] value)
	{
		byte[] check = ( byte[]) value.Clone() ;
		
		CryptTEA.DecryptSimple( check, 0, 8, m_cryptKey) ;
		
		return BitConverter.ToInt64( check, 0) ;
	}
	
	public override string ToString ()
	{
		return "" + m_value;
	}
	
	/// <summary>
	/// Writes m_value without refreshing m_checkValue. The next AddValue or CheckHack then takes
	/// the mismatch path unless the written value equals the old copy.
	/// </summary>
	public void SetValue( long value)
	{
		m_value = value ;
	}
	
	
	public EncryptLong()
	{
        m_value = 0;
        m_checkValue = null;
        isCanAddValue = true;
	}
	
	/// <summary>
	/// Returns the same instance, so c += n changes the object in place.
	/// </summary>
	public static EncryptLong operator + (EncryptLong c1, long c2)  { return c1.AddValue( c2) ; }
	public static long operator * (EncryptLong c1, double c2)  { return (long)(c1.m_value * c2) ; }
	public static long operator * (EncryptLong c1, long c2)  { UnityEngine.Debug.Log( c1.m_value + " long " + c2) ; return c1.m_value * c2 ; }
	public static long operator * (EncryptLong c1, float c2)  { UnityEngine.Debug.Log( c1.m_value + " float " + c2) ; return (long)(c1.m_value * c2) ; }
	public static long operator * (EncryptLong c1, int c2)  { UnityEngine.Debug.Log( c1.m_value + " int " + c2) ; return c1.m_value * c2 ; }
	public static bool operator > (EncryptLong c1, long c2)  { return c1.m_value > c2 ; }
	public static bool operator < (EncryptLong c1, long c2)  { return c1.m_value < c2 ; }
	public static bool operator > (EncryptLong c1, int c2)  { return c1.m_value > c2 ; }
	public static bool operator < (EncryptLong c1, int c2)  { return c1.m_value < c2 ; }
	public static bool operator >= (EncryptLong c1, long c2)  { return c1.m_value >= c2 ; }
	public static bool operator <= (EncryptLong c1, long c2)  { return c1.m_value <= c2 ; }
	public static bool operator >= (EncryptLong c1, int c2)  { return c1.m_value >= c2 ; }
	public static bool operator <= (EncryptLong c1, int c2)  { return c1.m_value <= c2 ; }
}
