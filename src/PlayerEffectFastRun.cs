/*
 * Fast-run timed effect. While enabled it locks the "fast" clip at level 1 and cancels any avoid
 * blink, and it drops a particle every 50 units of movement. When it is disabled it unlocks the
 * clip and, unless giant is active, grants a 3-second avoid period. ChangeEffect swaps the
 * particle clip name and ResetEffect restores "fast".
 */
using UnityEngine;

public class PlayerEffectFastRun : TimeBasedController
{
    private float m_particleGab;

    private string m_clipName = "fast";
    
    void Awake() {
    }

    public override void Start()
    {
        base.Start();
    }
	
	public override void OnEnable() {
		base.OnEnable();

        m_particleGab = 0;

        Player.Instance.ClipChange("fast", 1);
        Player.Instance.m_effectAvoid.enabled = false;
	}
	
	public override void OnDisable() {
		base.OnDisable();

        Player.Instance.ClipUnLock("fast", 1);

        if (Player.Instance.m_effectGiant.enabled == false) {
            Player.Instance.OnAvoid(3.0f);
        }
	}

	public override void Update() {
		base.Update();

        // Accumulates distance from the player's current speed. A spawn keeps the remainder, so
        // for example a total of 58 spawns one particle and keeps 8.
        m_particleGab += Player.Instance.GetMoveSpeedX() * Time.deltaTime;

        if (m_particleGab > 50f) {
            m_particleGab -= 50f;
            Vector3 particlePosition = Player.Instance.m_eatCollider.bounds.center;
            // The particle is moved back by that remainder, placing it near where the 50-unit mark
            // was crossed.
            particlePosition.x -= m_particleGab;
            particlePosition.z = 0;
            ObjectManager.Instance.MakeParticle(m_clipName, particlePosition);
        }
    }

    public void ChangeEffect(string clipName) {
        m_clipName = clipName;
    }

    public void ResetEffect() {
        m_clipName = "fast";
    }
}
