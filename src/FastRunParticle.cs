using UnityEngine;

/// <summary>
/// Starts at the player's position each time it is shown.
/// </summary>
public class FastRunParticle : Particle {


	// Use this for initialization
	public override void OnEnable () 
	{
		base.OnEnable();
		transform.position = Player.Instance.transform.position;
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		base.Update();
	}
}
