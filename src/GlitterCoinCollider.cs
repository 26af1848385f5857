/*
 * In every frame after the base update, except on Mini maps, scans the active Eat tiles. It calls
 * OnGlitterCoin on each active one whose box overlaps m_collider and whose current clip is named
 * "silver".
 */
using UnityEngine;

using System.Collections.Generic;

public class GlitterCoinCollider : TimeBasedController 
{
	public BoxCollider m_collider;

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
				// Tiles playing any other clip are left alone.
				if(sprite.CurrentClip.name == "silver")
				{	
					obj.GetComponent<Tile>().OnGlitterCoin();
				}
			}
		}
	}
}
