/*
 * Adds no behaviour of its own; each override only calls the TimeBasedController base.
 */
using UnityEngine;

public class PlayerEffectCoin : TimeBasedController
{
    public override void Start()
    {
        base.Start();
    }
	
	public override void OnEnable() {
		base.OnEnable();
	}

	public override void OnDisable() {
		base.OnDisable();
	}
	
	public override void Update() {
		base.Update();
	}
}
