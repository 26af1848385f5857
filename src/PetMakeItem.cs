/*
 * Holds a position, an animation name and an item clip name, all set only in the constructor.
 */
using UnityEngine;

public class PetMakeItem
{
	public PetMakeItem(Vector3 pos,string animationName , string itemClipName)
	{
		m_position = pos;
		m_animationName = animationName;
		m_itemClipName = itemClipName;
	}
	
	public Vector3 m_position { get; private set; }
	public string m_animationName { get; private set;}
	public string m_itemClipName { get; private set;}
}
