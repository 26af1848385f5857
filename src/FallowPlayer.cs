/*
 * Moves this object with the player's height once the Quake component on the same object has no
 * delay left: above y 300 it sits 300 below the player, otherwise at y 0, always with x 0 and z
 * -100.
 */
using UnityEngine;

public class FallowPlayer : MonoBehaviour
{	
	public bool m_isFallowPlayer { get; set; }

	void Awake()
	{

	}
	
	
	// Use this for initialization
	void Start()
	{	
		m_isFallowPlayer = true;		
	}
	
	// Update is called once per frame
	void Update()
	{
		if(m_isFallowPlayer && GetComponent<Quake>().m_delay <= 0){			
			Vector3 tempVec = Player.Instance.transform.position;
			
			if( tempVec.y > 300 ){
				tempVec.y -= 300;
				tempVec.z = -100;
				tempVec.x = 0;
				transform.position = tempVec;			
			}else{
				if( transform.position.y != 0){
					tempVec.y = 0;
					tempVec.z = -100;
					tempVec.x = 0;
					transform.position = tempVec;
				}
			}
		}
	}
}
