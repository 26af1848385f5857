/*
 * Orbits the object around its parent's origin each frame, advancing the angle by speed radians
 * per second and keeping z as it was.
 */
using UnityEngine;

public class CircleMove : MonoBehaviour {
	Vector3 Vector3;
	Transform target;
	public float speed;
	float angle;
	public float radius;

	// Use this for initialization
	void Start () {
		target = this.gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 tempVector = this.gameObject.transform.localPosition;
		angle += speed * Time.deltaTime;
		if (angle > 2 * Mathf.PI)
			angle -= 2 * Mathf.PI;

		// Sine drives x and cosine drives y, so angle 0 puts the object at (0, radius).
		tempVector.x = Mathf.Sin (angle) * radius;
		tempVector.y = Mathf.Cos (angle) * radius;

		this.gameObject.transform.localPosition = tempVector;
	}
}
