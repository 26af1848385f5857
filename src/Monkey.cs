/*
 * A boss actor driven by queued attacks. SetNextAttack stores a single attack number, and the
 * public OnAttack consumes it and plays one of four legacy Animation clips. While attacking and
 * fully opaque, the monkey damages the player on contact with the player's hurdle collider.
 * OnEndAttack clears the attacking state and calls the optional end-of-attack callback. Update
 * overrides the base without calling it, so the monkey gets no velocity movement, gravity or tile
 * checks.
 */
using UnityEngine;

public class Monkey : BossWeapon
{
    public enum SpriteAniType
    {
        jump,
        run,
        ready,
        down,
    }

    public delegate void OnEndAttackDelegate();

    tk2dAnimatedSprite m_sprite;
    public OnEndAttackDelegate m_onEndAttackDelegate;

    public bool m_isAttacking { get; internal set; }

    /// <summary>
    /// -1 means no attack is queued. For example, SetNextAttack(2) followed by SetNextAttack(0)
    /// leaves 2 queued, because a filled slot ignores new requests.
    /// </summary>
    int m_attackType = -1;

    void Awake()
    {
        m_sprite = GetComponent<tk2dAnimatedSprite>();
    }
    void Start()
    {
    }

    public override void Update()
    {
        if (m_isAttacking)
        {
            // The exact comparison with 1 means that any alpha below 1 set through SetAlpha stops
            // contact damage.
            if (m_sprite.color.a == 1f)
            {
                if (GetComponent<BoxCollider>().bounds.Intersects(Player.Instance.m_hurdleCollider.bounds))
                {
                    Player.Instance.OnDamage(this);
                }
            }
        }
    }

    public void OnDeath()
    {
        m_isAttacking = true;
        animation.Play("DeathAni");
    }

    public void Death()
    {
        gameObject.SetActive(false);
    }

    public void OnAttack()
    {
        // The public OnAttack resets the slot to -1 after passing the number on, even if the
        // private overload ignores it.
        if (m_attackType == -1) return;

        OnAttack(m_attackType);
        m_attackType = -1;
    }

    public void SetNextAttack(int type)
    {
        if (m_attackType != -1) return;
        m_attackType = type;
    }

    void OnAttack(int type)
    {
        // The flag is set before the clip plays, and it stays set until OnEndAttack clears it.
        if (m_isAttacking) return;

        m_isAttacking = true;

        switch (type)
        {
            case 0:
                animation.Play("RunAni");
                break;
            case 1:
                animation.Play("RunFakeAni");
                break;
            case 2:
                animation.Play("JumpAni");
                break;
            case 3:
                animation.Play("JumpFakeAni");
                break;
        }
    }

    public void OnPlaySprite(SpriteAniType type)
    {
        m_sprite.Play(type.ToString());
    }

    public void SetAlpha(float value)
    {
        m_sprite.color = new Color(1f, 1f, 1f, value);
    }

    public void OnEndAttack()
    {
        m_isAttacking = false;
        if (m_onEndAttackDelegate != null) { m_onEndAttackDelegate(); }
    }

    public void MakeAttackItem(float y)
    {
        Vector3 makePoint = transform.position;
        makePoint.y = y;

        // The item is made at the monkey's X and Z, at the height passed in.
        MEat.MakeAttackItem(makePoint, -1);
    }
}
