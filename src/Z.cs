/*
 * Once enabled, checks each frame for three seconds whether its child box collider overlaps an
 * active hurdle tile and breaks any tile that does. After that it destroys its own object
 * immediately.
 */
using UnityEngine;
using System.Collections.Generic;

public class Z : MonoBehaviour {

	BoxCollider m_collider;
	float m_remindTime = 3f;
	void Awake()
	{
		m_collider = transform.FindChild( "BoxCollider" ).GetComponent<BoxCollider>();
	}
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		// Resets the timer on every enable, so a reused object gets the full three seconds.
		m_remindTime = 3f;
	}
	// Update is called once per frame
	void Update () {
		if( m_remindTime > 0 ) {
			m_remindTime -= Time.deltaTime;
			OnCheckItem();
		}
		else {
			Object.DestroyImmediate(gameObject);
		}
	}

	void OnCheckItem()
	{
		OnCheckCollider(Tile.Type.Hurdle);
	}
	void OnCheckCollider( Tile.Type type )
	{
		if(!ObjectManager.Instance.m_activeGameObjectDictionary.ContainsKey(type)) {
			return;
		}

		LinkedList< GameObject > gos = ObjectManager.Instance.m_activeGameObjectDictionary[ type ];	

		foreach( GameObject go in gos ) {
			// Inactive objects in the active-object list are skipped.
			if(!go.activeInHierarchy) {
				continue;
			}
			if(go.GetComponent<BoxCollider>().bounds.Intersects(m_collider.bounds)) {
				go.GetComponent<Tile>().OnBroken();
			}
		}
	}
}
