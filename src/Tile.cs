/*
 * The base class for every scrolling object on the track: boards, hurdles, collectibles and touch
 * points. Each frame, LateUpdate moves the tile left by the player's speed and deactivates it past
 * x -90. OnEnable resets rotation, glitter and m_state each time the tile is activated again.
 * Subclasses override the virtual hooks, while Rain, Kick and Broken are coroutines that animate
 * or remove the tile; OnDisable stops them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tile : MonoBehaviour
{
    public enum State
    {
        None,
        Crash,
        Kick,
        Broken,
        Trod,
        Avoid,
    }

    public tk2dAnimatedSprite m_sprite;
    /// <summary>
    /// Only code in the same assembly can set this; subclasses use it to make each reaction happen
    /// once per activation.
    /// </summary>
    public State m_state
    {
        get;
        internal set;
    }

    public enum Type
    {
        Board,
        Hurdle,
        Eat,
        TouchPoint,
    }

    public virtual Type GetType()
    {
        return Type.Eat;
    }

    public bool isGliiter
    {
        get;
        set;
    }

    void Awake()
    {
        // Routes the sprite's completion callback to the virtual AnimationCompleteDelegate, so
        // overrides such as MBoard's receive clip ends. Tiles without a tk2dAnimatedSprite skip
        // this.
        m_sprite = GetComponent<tk2dAnimatedSprite>();
        if (m_sprite != null)
        {
            m_sprite.animationCompleteDelegate = AnimationCompleteDelegate;
        }
    }

    public virtual void OnEnable()
    {
        isGliiter = false;
        transform.localEulerAngles = Vector3.zero;
        m_state = State.None;
    }

    void Start()
    {

    }

    public virtual void OnDisable()
    {
        StopAllCoroutines();
        transform.localEulerAngles = Vector3.zero;
    }

    public virtual void OnTakeBoard()
    {

    }

    public virtual void OnUnTakeBoard()
    {

    }

    public virtual void OnTakedBoard()
    {
    }

    public virtual bool IsCanDropDown()
    {
        return true;
    }

    public virtual void OnGlitterFood()
    {

    }

    public virtual void OnGlitterCoin()
    {

    }
    
    public void Update()
    {
    }

    public void LateUpdate()
    {
        Vector3 _move = new Vector3(-Player.Instance.GetMoveSpeedX() * Time.deltaTime, 0, 0);
        // Transform.Translate uses local axes by default, so a tile rotated by Kick scrolls along
        // its turned x axis.
        transform.Translate(_move);
        if (transform.position.x < -90)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnRain()
    {
        StartCoroutine("Rain");
    }

    public virtual void OnCrash(Player player)
    {
        if (m_state == Tile.State.Crash)
        {
            return;
        }
        m_state = Tile.State.Crash;
    }

    public virtual void OnTake()
    {

    }

    public virtual void OnEat()
    {
        
    }

    public virtual void OnMagicCoin()
    {

    }

    public virtual Vector3 GetCenter()
    {
        return transform.position;
    }

	public virtual void OnMagicFood()
	{
        
	}

    public virtual bool IsCanTread()
    {
        return false;
    }

    public virtual void OnTread()
    {
        
    }

    public virtual void OnAvoid()
    {
        
    }

    public virtual void OnBroken()
    {
        if (m_state == Tile.State.Broken)
        {
            return;
        }
        m_state = Tile.State.Broken;
        SoundManager.Instance.PlaySound("hurdle_broken");
        StartCoroutine("Broken");
    }

    public virtual void OnKick()
    {
        // Guards only against a repeated kick; a crashed or broken tile can still be kicked.
        if (m_state == Tile.State.Kick)
        {
            return;
        }
        Camera.main.GetComponent<Quake>().OnQuake(0.1f, 3f);
        m_state = Tile.State.Kick;
        SoundManager.Instance.PlaySound("hurdle_broken");
        SoundManager.Instance.PlaySound("hurdle_kick");
        StartCoroutine("Kick");
    }

    /// <summary>
    /// Drops the tile under an acceleration of -500 per second squared and bounces it off any
    /// active Board it overlaps, sending it back up at 30% of its speed. The bounce test applies
    /// only while falling, so the tile is not bounced again while it still overlaps on the way up.
    /// Example: hitting at -200 leaves +60 and the fall continues; a later hit at -30 leaves +9,
    /// below 10, so the loop ends after that frame's move.
    /// </summary>
    private IEnumerator Rain()
    {
        float dropSpeed = 0.0f;
        float dropAccelate = -500.0f;
        bool isRainUpdate = true;

        bool isTouchBoard = false;

        do
        {
            dropSpeed += dropAccelate * Time.deltaTime;
            if (dropSpeed < 0 && OnCheckCollider(Tile.Type.Board))
            {
                isTouchBoard = true;
                dropSpeed *= -0.3f;
                if (dropSpeed < 10)
                {
                    isRainUpdate = false;
                }
            }
            transform.localPosition += new Vector3(0, dropSpeed * Time.deltaTime, 0);
            yield return null;
        } while (isRainUpdate);
    }

    /// <summary>
    /// Spins the tile at -1000 degrees per second and flies it up and right at 1000 per second on
    /// each axis for two seconds, then restores its rotation and deactivates it.
    /// </summary>
    private IEnumerator Kick()
    {
        float time = 0;
        do
        {
            time += Time.deltaTime;
            transform.localEulerAngles += new Vector3(0, 0, -1000 * Time.deltaTime);
            transform.localPosition += new Vector3(1000 * Time.deltaTime, 1000 * Time.deltaTime, 0);
            yield return null;
        } while (time < 2.0f);
        transform.localEulerAngles = Vector3.zero;

        gameObject.SetActive(false);
    }

    private IEnumerator Broken()
    {
        // Waits one frame before deactivating.
        yield return null;
        gameObject.SetActive(false);
    }

    private float GetDropSpeed(float currentSpeed, float dropAccelate)
    {
        float value = currentSpeed + dropAccelate * Time.deltaTime;
        if (value < 0 && OnCheckCollider(Type.Board))
        {
            value *= -0.1f;
        }
        return value;
    }

    /// <summary>
    /// Returns true for the first active object of the given type whose BoxCollider bounds overlap
    /// this tile's, so both objects need a BoxCollider. A type missing from ObjectManager's
    /// dictionary gives false.
    /// </summary>
    private bool OnCheckCollider(Type type)
    {
        if (!ObjectManager.Instance.m_activeGameObjectDictionary.ContainsKey(type))
        {
            return false;
        }

        LinkedList<GameObject> CollideObjectList = ObjectManager.Instance.m_activeGameObjectDictionary[type];
        foreach (GameObject enemyObject in CollideObjectList)
        {
            if (enemyObject.activeInHierarchy == false)
            {
                continue;
            }
            Bounds enemyBounds = enemyObject.GetComponent<BoxCollider>().bounds;
            if (enemyBounds.Intersects(GetComponent<BoxCollider>().bounds))
            {
                if (type == Type.Eat)
                {
                    return true;
                }
                else if (type == Type.Hurdle)
                {
                    return true;
                }
                else if (type == Type.TouchPoint)
                {
                    return true;
                }
                else if (type == Type.Board)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public virtual void CheckAutoPlay()
    {
        
    }

    public virtual void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        
    }
}
