/*
 * Flies toward the center of the boss body collider at 500 units per second. On arrival it waits
 * 0.5 s, deals m_power damage to whichever of BossSkeleton or Boss is present, spawns m_effect0
 * and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class Missile : MonoBehaviour {

	public GameObject m_effect0 = null;
	
	public float m_power = 0.0f;
	private BoxCollider m_crashBox = null;
	private GameObject m_boss = null;
	private bool isHitBoss = false;
	Vector3 m_target = Vector3.zero;
	// Use this for initialization
	void Start () 
	{
	}

	void OnEnable(){
		isHitBoss = false;
		FindTarget();
	}

	void FindTarget(){
		// If there is no boss stage, the target stays zero and Update retries the lookup each
		// frame.
		if(MapManager.Instance.m_bossStage == null) return;
		m_boss = MapManager.Instance.m_bossStage.m_boss;
		
		if(m_boss != null){
			m_target = m_boss.transform.FindChild("BodyCollider").GetComponent<BoxCollider>().bounds.center;
			m_crashBox = m_boss.transform.FindChild("BodyCollider").GetComponent<BoxCollider>();
		}
		else{
			// If the boss stage has no boss, the missile skips flying and just deactivates after
			// the delay.
			isHitBoss = true;
			StartCoroutine("HitBoss");
		}
	}
	// Update is called once per frame
	void Update ()
	{
		// Once a hit starts, movement stops and HitBoss isn't started again.
		if(isHitBoss)return ;
		if(m_target == Vector3.zero){
			FindTarget();
		}
		else{
			float moveSpeed = 500f;
			transform.position = Vector3.MoveTowards(transform.position,m_target,moveSpeed * Time.deltaTime);
			// Arrival means being within one frame's step, which at 500/s and 60 fps is about 8.3
			// units.
			if(Vector3.Distance(transform.position,m_target) < moveSpeed * Time.deltaTime){
				isHitBoss = true;
				StartCoroutine("HitBoss");
			}
		}
	}
	
	IEnumerator HitBoss()
	{
		yield return new WaitForSeconds(0.5f);
		// The boss may be gone after the wait, in which case no damage or effect is applied.
		if(m_boss != null)
		{
			if(m_boss.GetComponent<BossSkeleton>() != null){
				m_boss.GetComponent<BossSkeleton>().OnDamage(m_power);
			}
			else if(m_boss.GetComponent<Boss>() != null){
				m_boss.GetComponent<Boss>().OnDamage(m_power);
			}
			MakeEffect();
		}
		gameObject.SetActive (false);
	}
	
	void MakeEffect(){
		Vector3 pos = m_target;
		// The effect is spawned at the target point with depth set to -2.
		pos.z = -2.0f;
		GameObject effect = (GameObject)Instantiate(m_effect0,pos,Quaternion.identity);
	}
}
