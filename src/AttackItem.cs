/*
 * When eaten, this item spawns a pooled missile at its own position and then hides itself.
 */
using UnityEngine;

public class AttackItem : Tile {

	public GameObject m_missile;
	private int effectArea = 20*20;
	
	public override Type GetType()
	{
		return Type.Eat;
	}
	
	public override void OnEat()
	{
		// The missile is placed before the tile is deactivated, so it starts where the item was.
		OnShot();
		gameObject.SetActive(false);
	}
	
	
	// Use this for initialization
	void Start () 
	{
	}

	
	public void OnShot()
	{
		GameObject missile = ObjectManager.Instance.GetGameObject(m_missile);
		missile.transform.position = transform.position;
	}
}
