/*
 * Pulls eatable items toward the player. The box size is fed by player, pet and jewelry sources,
 * and ResetSize grows it to the largest recorded source. While the size is nonzero, each
 * overlapping active Eat tile moves toward the player's eat collider, except those named with
 * "Point" or playing a "stamina" or "potal" clip.
 */
using UnityEngine;
 
using System.Collections.Generic;

public class MagnetCollider : MonoBehaviour 
{
	BoxCollider m_collider;

	Vector3 playerSize = Vector3.zero;
	Vector3 petSize = Vector3.zero;
	Vector3 jewelrySize = Vector3.zero;


    void Awake()
    {
		m_collider = GetComponent<BoxCollider>() ;
    }
    
	void Start () 
	{
        
	}
    
	void Update () 
	{
		if(m_collider.size != Vector3.zero ) OnCheckItem();
	}
	

	/// <summary>
	/// Compares only x but copies the whole vector, and only ever grows. For example, a size of x
	/// 100 with player 150 and pet 200 ends as the pet's vector.
	/// </summary>
	void ResetSize()
	{
		if(m_collider.size.x < playerSize.x)
			m_collider.size = playerSize;
		
		
		if(m_collider.size.x < petSize.x)
			m_collider.size = petSize;
		
		if(m_collider.size.x < jewelrySize.x)
			m_collider.size = jewelrySize;
	}
	
	/// <summary>
	/// Sets the size directly, but ResetSize then raises it back to any larger recorded source.
	/// </summary>
	public void SetMagnetSize(UnityEngine.Vector3 vec3)
	{
		m_collider.size = vec3;
		ResetSize();
	}

	/// <summary>
	/// Only records the jewelry size, so the collider grows if it is larger and never shrinks.
	/// </summary>
	public void SetMagnetSize(Jewelry jewelry, UnityEngine.Vector3 vec3)
	{
		
		jewelrySize = vec3;
		
		ResetSize();
	}
	
	public void SetMagnetSize(PlayerCharacter player, UnityEngine.Vector3 vec3)
    {
        playerSize = vec3;
		
		// Player input both replaces the current size and becomes a recorded floor.
		SetMagnetSize(vec3);
        ResetSize();
    }
	
    public void SetMagnetSize(PetCharacter pet, UnityEngine.Vector3 vec3)
    {
        petSize = vec3;

        ResetSize();
    }
    


    
	public UnityEngine.Vector3 GetMagnetSize()     
    {
		return m_collider.size;
    }
    
	void OnCheckItem()
    {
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

            if (obj.name.Contains("Point"))
                continue;

            if (obj.GetComponent<tk2dAnimatedSprite>().CurrentClip.name.Contains("stamina"))
                continue;

            if (obj.GetComponent<tk2dAnimatedSprite>().CurrentClip.name.Contains("potal"))
                continue;
			
			Bounds targetBounds = obj.GetComponent<BoxCollider>().bounds;
			if(targetBounds.Intersects( m_collider.bounds ))
			{
				CatchObject(obj);
			}
		}
	}
    
	
	/// <summary>
	/// MoveTowards stops at the target without overshooting. At 60 fps an item moves about 16.7
	/// units a frame, or 33.3 with fast run.
	/// </summary>
	void CatchObject(GameObject obj)
	{
		float speed = 1000;
		
		if(Player.Instance.m_effectFastRun.enabled)
			speed *= 2;

		obj.transform.position = Vector3.MoveTowards(obj.transform.position, Player.Instance.m_eatCollider.bounds.center, speed * Time.deltaTime);
	}

}
