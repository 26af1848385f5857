using UnityEngine;

public class DontSizeUpCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Cancels the parent's x scale so the child appears at 0.8 in world size; e.g. with a
		// parent scale of 1.6 this sets 0.5.
		if(transform.localScale.x != 0.8f / transform.parent.localScale.x)
		{
			float scale = 0.8f / transform.parent.localScale.x;
			transform.localScale = new Vector3(scale,scale,scale);
		}
	}
}
