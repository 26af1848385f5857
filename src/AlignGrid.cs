/*
 * Each frame, when set to Right, chains the children: the first child stays put and each later
 * child's position x is set to the previous child's left bounds edge, keeping y and z.
 */
using UnityEngine;

public class AlignGrid : MonoBehaviour
{
	public enum Align
	{
		Left,
		Right,
		Center
	}

	public Align m_align;

	void Start ()
	{
	
	}
	
	void Update ()
	{
		if( m_align == Align.Right )
		{
			float leftMin = 0.0f;
			int i = 0;
			for( i = 0 ; i < transform.GetChildCount() ; i ++ )
			{
				Transform tmpCash = transform.GetChild( i );
				if( i == 0  )
				{
					leftMin = tmpCash.renderer.bounds.min.x;
					continue;
				}
				else
				{
					tmpCash.transform.position = new Vector3( leftMin , tmpCash.transform.position.y , tmpCash.transform.position.z );
					// Read after the move, so the next child lines up against this child's new
					// left edge.
					leftMin = tmpCash.renderer.bounds.min.x;
				}
			}
					
			
		}
	}
}
