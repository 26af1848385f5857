/*
 * In every frame after the base update, except on Mini maps, scans the active Eat tiles. It calls
 * OnGlitterFood on each overlapping active one whose clip matches the user's food level.
 */
using UnityEngine;

using System.Collections.Generic;

public class GlitterFoodCollider : TimeBasedController 
{
	public UnityEngine.BoxCollider m_collider;
    
    
	public override void Update ()
	{
		base.Update ();
		
		OnCheckObject();
	}
    
	void OnCheckObject()
    {
		if(MapManager.Instance.m_currantMapType == MapManager.MapType.Mini)
			return;

        OnCheckCollider(Tile.Type.Eat);
    }

    
	void OnCheckCollider(Tile.Type type)
	{
		if(ObjectManager.Instance.m_activeGameObjectDictionary.ContainsKey(type) == false)
			return;
		
		
		LinkedList<GameObject> list = ObjectManager.Instance.m_activeGameObjectDictionary[type];
		
		foreach(GameObject obj in list)
		{
			if(!obj.activeInHierarchy) continue;
			
			BoxCollider collider = obj.GetComponent<BoxCollider>();
			
			
			Bounds targetBounds = collider.bounds;					
			if(targetBounds.Intersects( m_collider.bounds ))
			{
				tk2dAnimatedSprite sprite = obj.GetComponent<tk2dAnimatedSprite>();

				// The clip name uses the level minus one, so level 3 matches "food2".
				if(sprite.CurrentClip.name == string.Format("food{0}", GameManager.Instance.GetUserFoodLevel() -1 ))
				{	
					obj.GetComponent<Tile>().OnGlitterFood();
				}
			}
		}
	}
}
