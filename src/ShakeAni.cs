/*
 * Drives the shake-tab animation from the ShakePanel state. READY shows the hands swinging and
 * resets the Wifi sprite, FINDING stops the hands with their rotation zeroed and plays the Wifi
 * animation, and RESULT hides everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShakeAni : MonoBehaviour {
	public List<GameObject> hands;
	public GameObject Wifi;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
	}

	public void SetState(ShakePanel.StateType type)
	{
		switch (type) {
		case ShakePanel.StateType.READY:
			gameObject.SetActive (true);
			foreach (GameObject hand in hands) {
				hand.SetActive(true);
				hand.animation.Play();
			}
			Wifi.SetActive(true);
			Wifi.GetComponent<tk2dAnimatedSprite>().StopAndResetFrame();
			break;
		case ShakePanel.StateType.FINDING:
			gameObject.SetActive (true);
			foreach (GameObject hand in hands) {
				hand.SetActive(true);
				hand.animation.Stop();
				// Stopping the animation leaves the hand at its last pose, so its rotation is set
				// back to zero explicitly.
				hand.transform.eulerAngles = Vector3.zero;
			}
			Wifi.GetComponent<tk2dAnimatedSprite>().Play();
			break;
		case ShakePanel.StateType.RESULT:
			gameObject.SetActive (false);
			foreach (GameObject hand in hands) {
				hand.SetActive(false);
				Wifi.SetActive(false);
			}
			break;
		}
	}
}
