/*
 * Pops up floating text at a world position. SetText activates the object, places and fills the
 * label, and restarts Show. Show picks a random light color, fades alpha by one per second while
 * drifting up and to the right, and hides the object after about a second.
 */
using UnityEngine;
using System.Collections;

public class PushLabel : MonoBehaviour {
	private UILabel label;
	void Awake () {
		label = GetComponent<UILabel> ();
	}
	
	void Start () {
	}
	void Update () {
	}
	public void SetText(string text ,Vector3 pos){
		if(!gameObject.activeInHierarchy)
		{
			gameObject.SetActive(true);
		}

		transform.position = pos;
		label.text = text;
		StopAllCoroutines ();
		StartCoroutine ("Show");
	}
	IEnumerator Show(){
		label.color = new Color(Random.Range(0.5f,1.0f), Random.Range(0.5f,1.0f), Random.Range(0.5f,1.0f), 1.0f);
		while (label.color.a > 0){
			label.color = new Color(label.color.r, label.color.g, label.color.b, label.color.a - Time.deltaTime);
			transform.Translate(100.0f * Time.deltaTime, 100.0f * Time.deltaTime, 0.0f);
			yield return null;
		}		
		gameObject.SetActive (false);
	}





}
