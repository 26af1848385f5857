/*
 * Provides the base for sprite particles. Each enable restores full alpha and replays the
 * animation. Each frame the particle scrolls left at the player's horizontal speed and fades by
 * m_fadeSpeed per second. It deactivates when it passes x = -90, fades out after about one second
 * at the default speed, or finishes its clip.
 */
using UnityEngine;

public class Particle : MonoBehaviour {
	
	private tk2dAnimatedSprite m_sprite;
	private float m_fadeSpeed = 1.0f;
	// Use this for initialization
	void Awake () 
	{
		m_sprite = GetComponent<tk2dAnimatedSprite>();
		// The callback is registered in Awake so that finishing the clip deactivates the object.
		m_sprite.animationCompleteDelegate = AnimationCompleteDelegate;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public virtual void OnEnable()
	{
		m_sprite.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		m_sprite.Play();
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		Vector3 move = new Vector3( -Player.Instance.GetMoveSpeedX() * Time.deltaTime, 0.0f, 0.0f );
		transform.Translate( move );
		// Alpha is read back from the sprite each frame, so the fade builds up from the 1.0 set in
		// OnEnable.
		m_sprite.color = new Color( 1.0f, 1.0f, 1.0f, m_sprite.color.a - m_fadeSpeed * Time.deltaTime );
				
		if( transform.position.x < -90.0f )
		{
			gameObject.SetActive( false );
		}
		if(m_sprite.color.a <= 0)
		{
			gameObject.SetActive( false );
		}
	}
	
	public void AnimationCompleteDelegate( tk2dAnimatedSprite sprite, int clipId )
	{
		gameObject.SetActive( false );
	}
}
