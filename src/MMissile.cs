/*
 * Moves toward a point and, once within one frame's step of it, picks a new random target with x
 * from 100 to 753 and y from 100 to 339, so it wanders around the screen.
 */
using UnityEngine;

public class MMissile : MonoBehaviour {

	public float m_moveSpeed = 0f;
	private Vector3 m_target = new Vector3 (427f, 240f, 0f);
	void Start () 
	{
	}

	void OnEnable()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		transform.position = Vector3.MoveTowards(transform.position,m_target,m_moveSpeed * Time.deltaTime);
		if(Vector3.Distance(transform.position,m_target) < m_moveSpeed * Time.deltaTime){
			m_target = new Vector3(Random.Range(100,754),Random.Range(100,340),0);
		}
	}
}
