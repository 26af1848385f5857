using UnityEngine;

/// <summary>
/// Only moves and fades through the base Update; the base OnEnable is skipped, so alpha and the
/// animation are not reset when it is shown again.
/// </summary>
public class EatParticle : Particle {

	// Use this for initialization
	public override void OnEnable () {
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		base.Update();
	}
}
