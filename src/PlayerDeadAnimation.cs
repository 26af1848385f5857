/*
 * Plays the player's death animation by reparenting the player under this object, then undoes that
 * parenting and deactivates itself when the animation finishes.
 */
using UnityEngine;

public class PlayerDeadAnimation : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnEnable() {
		// Skips when no player exists yet, because OnDamage dereferences it.
		if(Player.Instance == null) {
			return;
		}
		OnDamage();
	}

	public void OnDamage() {
		transform.parent = null;
		Player.Instance.ClipChange("dead", 100);
		Player.Instance.transform.parent = transform;
		gameObject.animation.Play();
	}
	
	public void OnFinish() {
		Player.Instance.ClipUnLock("dead", 100);
		Player.Instance.transform.parent = null;
		transform.parent = Player.Instance.transform;
		Player.Instance.OnFinishDeadAnimation();
		gameObject.SetActive(false);
	}
}
