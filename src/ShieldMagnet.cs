/*
 * Works like the shield but also pulls Eat-type tiles toward the player: each frame it scans the
 * active Eat objects and moves those whose colliders overlap the magnet collider toward the
 * player's eat collider. Breaking consumes the pet skill before the player skill, restarts its
 * cooldown, and hides the magnet only when no skill remains.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShieldMagnet : MonoBehaviour
{
	CoolTimeBaseSkill m_playerSkill;
	CoolTimeBaseSkill m_petSkill;

	public BoxCollider m_collider;

	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
		OnCheckItem();
	}

	void AddShieldMagnet()
	{
		gameObject.SetActive(true);
		m_collider.gameObject.SetActive(true);

		transform.localPosition = Player.Instance.m_playerCharacter.m_shieldPosition;
	}

	public void AddShieldMagnet(PlayerCharacter playerCharacter, CoolTimeBaseSkill coolTimeBaseSkill)
	{
		m_playerSkill = coolTimeBaseSkill;

		AddShieldMagnet();
	}
	
	public void AddShieldMagnet(PetCharacter petCharacter, CoolTimeBaseSkill coolTimeBaseSkill)
	{
        m_petSkill = coolTimeBaseSkill;

		AddShieldMagnet();
	}

	public void OnBreakShieldMagnet()
	{
		if (m_petSkill != null)
		{
			m_petSkill.StartCoolTime();
			m_petSkill = null;
		}
		else if (m_playerSkill != null)
		{
			m_playerSkill.StartCoolTime();
			m_playerSkill = null;
		}

		if (m_petSkill == null && m_playerSkill == null)
		{
			gameObject.SetActive(false);
		}

		Player.Instance.OnAvoid(0f);
	}

	void OnCheckItem()
	{
		OnCheckCollider(Tile.Type.Eat);
	}

	void OnCheckCollider(Tile.Type type)
	{
		// Returns without doing anything when no Eat tiles are active.
		if (ObjectManager.Instance.m_activeGameObjectDictionary.ContainsKey(type) == false)
		{
			return;
		}
		
		LinkedList<GameObject> objList = ObjectManager.Instance.m_activeGameObjectDictionary[type];
		
		foreach (GameObject obj in objList)
		{
			if (obj.activeInHierarchy == false)
			{
                continue;
			}

			// Objects with Point in the name, and sprites playing a stamina or potal clip, are
			// never pulled.
			if (obj.name.Contains("Point"))
			{
				continue;
			}

			if (obj.GetComponent<tk2dAnimatedSprite>().CurrentClip.name.Contains("stamina"))
			{
				continue;
			}

			if (obj.GetComponent<tk2dAnimatedSprite>().CurrentClip.name.Contains("potal"))
			{
				continue;
			}

			if (obj.GetComponent<BoxCollider>().bounds.Intersects(m_collider.bounds))
			{
				CatchObject(obj);
			}
		}
	}

	void CatchObject(GameObject obj)
	{
		// Moves 1000 units per second, doubled to 2000 while the fast-run effect is enabled;
		// MoveTowards never overshoots the target.
		float speed = 1000f;

		if (Player.Instance.m_effectFastRun.enabled)
		{
			speed *= 2f;
		}

        obj.transform.position = Vector3.MoveTowards(obj.transform.position, Player.Instance.m_eatCollider.bounds.center, speed * Time.deltaTime);
	}
}
