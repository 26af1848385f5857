/*
 * In every frame after the base update, except on Mini maps, calls OnMagicFood on every active
 * Hurdle tile overlapping m_collider, with no other filter.
 */
using UnityEngine;

using System.Collections.Generic;

public class MagicFoodCollider : TimeBasedController 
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
		
		OnCheckCollider(Tile.Type.Hurdle);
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
				obj.GetComponent<Tile>().OnMagicFood();
			}
		}
	}
}
