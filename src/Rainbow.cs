/*
 * A ground-breaking effect whose m_brokenType selects one of three behaviours. Type 0 latches onto
 * the board tile it overlaps when enabled, follows it, and breaks it when its animation completes.
 * Type 1 breaks the overlapped tile immediately on enable, then scrolls left at the player's speed
 * until it passes x = -90 or its animation completes. Type 2 stays still and breaks the tile under
 * it when its animation completes. Breaking disables the tile, re-skins its neighbours as edges
 * and shakes the camera.
 */
using UnityEngine;

public class Rainbow : BossWeapon
{
    tk2dAnimatedSprite m_sprite;
    /// <summary>
    /// The tile followed in type 0. It stays null if no board overlapped on enable.
    /// </summary>
    GameObject m_target;
    public int m_brokenType;

    void Awake()
    {
        m_sprite = GetComponent<tk2dAnimatedSprite>();
        m_sprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(AnimationCompleteDelegate);
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // Replaying the clip on every enable lets a reused object reach its completion callback
        // again.
        m_sprite.Play();

        // In both branches only the first overlapping board in list order is used.
        if (m_brokenType == 0)
        {
            for (var current = ObjectManager.Instance.m_activeGameObjectDictionary[Tile.Type.Board].First; current != null && current.Value != null; current = current.Next)
            {
                if (GetComponent<BoxCollider>().bounds.Intersects(current.Value.GetComponent<BoxCollider>().bounds))
                {
                    m_target = current.Value; 
                    return;
                }
            }
        }
        else if(m_brokenType == 1)
        {
            for (var current = ObjectManager.Instance.m_activeGameObjectDictionary[Tile.Type.Board].First; current != null && current.Value != null; current = current.Next)
            {
                if (GetComponent<BoxCollider>().bounds.Intersects(current.Value.GetComponent<BoxCollider>().bounds))
                {
                    m_target = current.Value;
                    Vector3 vec = m_target.transform.position;
                    // The effect snaps to the tile with a small Z offset so the two do not share
                    // the same depth.
                    vec.z -= 0.01f;
                    gameObject.transform.position = vec;

                    // Unlike BossWeapon, the neighbours are re-skinned here without checking their
                    // current clip.
                    if (current.Next != null)
                    {
                        current.Next.Value.GetComponent<tk2dAnimatedSprite>().Play("ground_left");
                    }
                    if (current.Previous != null)
                    {
                        current.Previous.Value.GetComponent<tk2dAnimatedSprite>().Play("ground_right");
                    }

                    Camera.main.GetComponent<Quake>().OnQuake(0.1f, 3);
                    current.Value.SetActive(false);  
                    SoundManager.Instance.PlaySound("boss03_atk3");
                    return;
                }
            }
        }
       
    }

    // Update is called once per frame
    void Update()
    {

        // Type 2 has no per-frame movement and waits for its animation to finish.
        if (m_brokenType == 0)
        {
            if (m_target != null)
            {
                Vector3 vec = m_target.transform.position;
                vec.z -= 0.01f;
                gameObject.transform.position = vec;
            }
        }
        else if (m_brokenType == 1)
        {
            // Moving left by the player's horizontal speed keeps the effect in step with the
            // scrolling ground.
            Vector3 vec = new Vector3(-Player.Instance.GetMoveSpeedX() * Time.deltaTime, 0);
            transform.Translate(vec);

            if (transform.position.x < -90)
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Any completed clip triggers the break, because the clip id is not checked.
    /// </summary>
    public void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        if (m_brokenType == 0)
        {
            OnBrokenTile();
        }
        else if (m_brokenType == 1)
        {
            gameObject.SetActive(false);
        }
        else if(m_brokenType == 2)
        {
            OnBrokenTile();
        }
    }

    /// <summary>
    /// Breaks the first board tile overlapping the effect's current bounds, then hides the effect.
    /// </summary>
    void OnBrokenTile()
    {
        for (var current = ObjectManager.Instance.m_activeGameObjectDictionary[Tile.Type.Board].First; current != null && current.Value != null; current = current.Next)
        {
            if (GetComponent<BoxCollider>().bounds.Intersects(current.Value.GetComponent<BoxCollider>().bounds))
            {
                if (current.Next != null)
                {
                    current.Next.Value.GetComponent<tk2dAnimatedSprite>().Play("ground_left");
                }
                if (current.Previous != null)
                {
                    current.Previous.Value.GetComponent<tk2dAnimatedSprite>().Play("ground_right");
                }

                Camera.main.GetComponent<Quake>().OnQuake(0.1f, 3);
                current.Value.SetActive(false);
                gameObject.SetActive(false);
                return;
            }
        }
        // With no overlapping tile, the effect simply hides itself.
        gameObject.SetActive(false);
    }
}
