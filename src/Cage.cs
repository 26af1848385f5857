/*
 * When broken, plays each listed animation and the smoke, starts the game through GameManager,
 * then hides this object 2.5 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cage : MonoBehaviour {

	public List<Animation> m_brokenAniList;
	public ParticleSystem m_smokeParticle;

	public void OnBroken()
	{
		foreach(var ani in m_brokenAniList)
		{
			ani.Play();
		}

		m_smokeParticle.Play(true);

		GameManager.Instance.OnGameStart();
		
		// The coroutine is started by name, so renaming OnDie breaks it.
		StartCoroutine("OnDie");	
	}

	IEnumerator OnDie()
	{
		yield return new WaitForSeconds(2.5f);
		gameObject.SetActive(false);
	}
}
