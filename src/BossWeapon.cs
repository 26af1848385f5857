/*
 * Shared per-frame behaviour for boss projectiles and body parts. Each frame, weapons other than
 * Body move by their velocity, and gravity lowers the vertical velocity. Flags then enable
 * optional checks against the active Board tiles, the Hurdle tiles and the player: bouncing,
 * breaking one board tile, kicking hurdles and damaging the player. The weapon deactivates once it
 * falls below or leaves past fixed screen limits. All of these checks read the active-object
 * collections in ObjectManager and the Player singleton.
 */
using UnityEngine;

public class BossWeapon : MonoBehaviour
{
    /// <summary>
    /// Body weapons are neither moved to m_makePoint on enable nor translated by velocity. Every
    /// other type is.
    /// </summary>
    public enum Type
    {
        Body,
        Slide,
        Jump,
        DoubleJump,
    }

    public Type m_type;
    /// <summary>
    /// This is the spawn position for non-Body weapons. Spawners also instantiate copies here.
    /// </summary>
    public Vector3 m_makePoint;
    /// <summary>
    /// A positive value moves the weapon left, because Update translates by the negated X step.
    /// </summary>
    public float m_velocityX;
    public float m_velocityY;

    /// <summary>
    /// Subtracted from the vertical velocity every second. For example, with m_velocityY 100 and
    /// m_gravity 200, upward motion stops after 0.5 s and then turns downward.
    /// </summary>
    public float m_gravity;
    /// <summary>
    /// On a bounce the vertical velocity is multiplied by the negated elasticity. For example, -150
    /// with an elasticity of 0.5 becomes 75.
    /// </summary>
    public float m_elasticity; //탄성

    public bool isBounce;
    public bool isBrokenGround;
    public bool isDamage;
    public bool isHurdle;

    void Start()
    {

    }

    /// <summary>
    /// Because OnEnable repositions the weapon, a reused, reactivated weapon starts again from its
    /// spawn point.
    /// </summary>
    public void OnEnable()
    {
        if (m_type != Type.Body)
        {
            transform.position = m_makePoint;
        }
    }

    public void OnDisable()
    {

    }

    public virtual void Update()
    {
        if (m_type != Type.Body)
        {
            float fXMove = m_velocityX * Time.deltaTime;
            float fYMove = m_velocityY * Time.deltaTime;

            // Translate uses the object's local axes by default.
            transform.Translate(-fXMove, fYMove, 0);
        }

        // Gravity is applied even to Body weapons, whose position is not driven by this velocity.
        m_velocityY -= m_gravity * Time.deltaTime;

        if (isBounce)
        {
            var linkedObject = ObjectManager.Instance.m_activeGameObjectDictionary[Tile.Type.Board];

            foreach (var currentNode in linkedObject)
            {
                // On the first overlapping board, the Y position snaps to the board's height, the
                // camera shakes and the vertical velocity flips. The break limits this to one
                // board per frame.
                if (GetComponent<BoxCollider>().bounds.Intersects(currentNode.GetComponent<BoxCollider>().bounds))
                {
                    var vec = transform.position;
                    vec.y = currentNode.transform.position.y;
                    transform.position = vec;
                    Camera.main.GetComponent<Quake>().OnQuake(0.1f, 3);


                    m_velocityY *= -m_elasticity;

                    if (this is Bubble)
                    {
                        SoundManager.Instance.PlaySound("boss02_atk5");
                    }

                    break;
                }
            }
        }

        if (isBrokenGround)
        {
            // Walks the board tiles as linked-list nodes so that each hit tile's neighbours can be
            // reached. The walk stops at the end or at an empty node value.
            for (var current = ObjectManager.Instance.m_activeGameObjectDictionary[Tile.Type.Board].First; current != null && current.Value != null; current = current.Next)
            {
                if (GetComponent<BoxCollider>().bounds.Intersects(current.Value.GetComponent<BoxCollider>().bounds))
                {
               
                    // Re-skins the neighbours around the gap. The next tile becomes a left edge.
                    // The previous tile becomes a right edge if it was a centre piece, or a single
                    // piece if it was a left edge.
                    if (current.Next != null)
                    {
                        current.Next.Value.GetComponent<tk2dAnimatedSprite>().Play("ground_left");
                    }
                    if(current.Previous != null)
                    {
                        if(current.Previous.Value.GetComponent<tk2dAnimatedSprite>().CurrentClip.name == "ground_center")
                        {
                            current.Previous.Value.GetComponent<tk2dAnimatedSprite>().Play("ground_right");
                        }
                        else if (current.Previous.Value.GetComponent<tk2dAnimatedSprite>().CurrentClip.name == "ground_left")
                        {
                            current.Previous.Value.GetComponent<tk2dAnimatedSprite>().Play("ground_one");
                        }
                    }

                    current.Value.SetActive(false);
                    // Clearing the flag means this weapon breaks at most one tile.
                    isBrokenGround = false;

                    Camera.main.GetComponent<Quake>().OnQuake(0.1f, 3);

                    if (this is Clam)
                    {
                        SoundManager.Instance.PlaySound("boss01_atk3");
                    }
                    break;
                }
            }

            // This hurdle check sits inside the broken-ground block, so it runs only while
            // isBrokenGround was set at the start of the frame.
            if (isHurdle)
            {

                var objects = ObjectManager.Instance.m_activeGameObjectDictionary[Tile.Type.Hurdle];

                foreach (var obj in objects)
                {
                    if (obj.activeInHierarchy == false)
                    {
                        continue;
                    }

                    var bounds = GetComponent<BoxCollider>().bounds;
                    // The bounds are stretched to a depth of 20 so that a difference in Z alone
                    // does not stop the overlap test.
                    var tongueBounds = new Bounds(bounds.center, new Vector3(bounds.size.x, bounds.size.y, 20));
                    if (tongueBounds.Intersects(obj.GetComponent<BoxCollider>().bounds))
                    {
                        obj.GetComponent<Tile>().OnKick();
                    }
                }
            }
        }

        if (isDamage)
        {
            // This fires on every frame the colliders overlap, not only on first contact.
            if (GetComponent<BoxCollider>().bounds.Intersects(Player.Instance.m_hurdleCollider.bounds))
            {
                Player.Instance.OnDamage(this);
            }
        }

        // A weapon deactivates when x drops below -100 or y drops below -200.
        if (transform.position.x < -100)
        {
            gameObject.SetActive(false);
        }
        
        if (transform.position.y < -200)
        {
            gameObject.SetActive(false);
        }
    }
}
