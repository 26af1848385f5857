/*
 * Declares a class with two long fields and an addition operator that takes a long.
 */
using UnityEngine;
public class EncryptionLong {
	
	private long m_value = 0;
	private long m_checkValue = 0;
	
	//constructor
	public EncryptionLong()
	{
		
	}
	
	
	public static long operator+( EncryptionLong d1, long d2 )
	{
		return 1;
	}
}
