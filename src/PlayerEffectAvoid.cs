/*
 * Makes the player sprite blink while the avoid effect's timed controller is enabled. Alpha falls
 * at 4 per second to 0.3, then rises at 16 per second back to 1, and repeats; for example, the
 * fade takes 0.175 s and the recovery about 0.044 s. Disabling restores full opacity, and state -1
 * holds it there.
 */
using UnityEngine;

public class PlayerEffectAvoid : TimeBasedController
{
    private float		m_speed;
    private int		    m_state;

    private tk2dAnimatedSprite	m_sprite;

    public override void Start() {
        base.Start();
        m_speed = 4f;
        
        m_state = 0;

        m_sprite = GetComponent<tk2dAnimatedSprite>();
    }

    /// <summary>
    /// Each enable restarts the blink from the fading step.
    /// </summary>
    public override void OnEnable() {
        base.OnEnable();
        m_speed = 4f;
        m_state = 0;
    }

    public override void OnDisable() {
        base.OnDisable();
        m_sprite.color = new Color(1, 1, 1, 1);
        m_state = -1;
    }

    public override void Update() {
        base.Update();

        if (m_state == 0) {
            m_sprite.color = new Color(1, 1, 1, m_sprite.color.a - m_speed * 1f * Time.deltaTime);

            if (m_sprite.color.a <= 0.3f) {
                m_state = 1;
            }
        }
        else if (m_state == 1) {
            m_sprite.color = new Color(1, 1, 1, m_sprite.color.a + m_speed * 4f * Time.deltaTime);

            if (m_sprite.color.a >= 1f) {
                m_state = 0;
            }
        }
        else if (m_state == -1) {
            m_sprite.color = new Color(1, 1, 1, 1);
        }
    }

}
