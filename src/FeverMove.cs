/*
 * Runs a short flying phase for the player, then drops it under gravity until it falls off screen.
 * Each time the component is enabled it resets speed and state, places the sprite at a fixed start
 * point and starts a timer. The timer lasts the player character's fever mode time, then calls
 * OnDrop. Until then vertical velocity stays zero, and input methods only set horizontal speed.
 * After the drop, Update lowers the lift each frame until the object passes below -100 and stops
 * moving.
 */
using UnityEngine;
using System.Collections;

public class FeverMove : MonoBehaviour {
	
	private Player m_player;
	
	private tk2dAnimatedSprite m_sprite;
	
	internal float m_gravity = 1000f;
	internal float m_jumpPower = 600f;
	internal float m_basicJumpPower = 600f;
	internal Vector2 m_velocity;
	internal const float m_max_velocity_y = 810f;
	
	private bool isGravity = false;
	private bool isEnd = false;
	
	// Use this for initialization
	void Start ()
	{
		m_player = GetComponent<Player>();
		m_sprite = GetComponent<tk2dAnimatedSprite>(); 
	}
	
	// Initialize
	void OnEnable()
	{
		isEnd = false;
		
		isGravity = false;
		m_jumpPower = m_basicJumpPower;
		m_velocity.x = 0f;
		m_velocity.y = 0f;
		
		m_sprite = GetComponent<tk2dAnimatedSprite>();
		m_sprite.Play ("fly");
		m_sprite.transform.position = new Vector3 (427f, 90f, -1f);
		// The coroutine is started by name, so it can be stopped by that name.
		StartCoroutine ("End");
	}
	
	IEnumerator End()
	{
		yield return new WaitForSeconds(Player.Instance.m_playerCharacter.m_feverModeTime);
		OnDrop ();
	}
	
	// finish
	void OnDisable()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isEnd)
		{
			return;
		}
		
		// Keeps x inside 0–854 and stops sideways motion at either edge.
		if (transform.position.x < 0f) {
			transform.position = new Vector3(0f, transform.position.y, transform.position.z);
			m_velocity.x = 0f;
		} else if (transform.position.x > 854f) {
			transform.position = new Vector3(854f,transform.position.y,transform.position.z);
			m_velocity.x = 0f;
		}
		
		if (m_velocity.y < -m_max_velocity_y) {
			m_velocity.y = -m_max_velocity_y;
		}
		
		float moveAmountX = m_velocity.x * Time.deltaTime;
		float moveAmountY = m_velocity.y * Time.deltaTime;
		
		transform.Translate(new Vector3(moveAmountX,moveAmountY,0f));
		
		if(isGravity)
		{
			m_sprite.Play("down");
			
			// The lift falls by gravity over time and the vertical speed is half of it. For
			// example, 600 minus 1000 over one second gives -400, so the speed is -200.
			m_jumpPower -= m_gravity * Time.deltaTime;
			
			m_velocity.y = m_jumpPower *0.5f;
		}
		
		if(transform.position.y < -100f)
		{
			isEnd = true;
		}
	}
	
	public void OnLeft()
	{
		Player.Instance.OnFlip(Player.Flip.Left);
		m_velocity.x = -500f;
	}
	
	public void OnRight()
	{
		Player.Instance.OnFlip(Player.Flip.Right);
		m_velocity.x = 500f;
	}
	
	public void OnStop()
	{
		m_velocity.x = 0f;
	}
	
	public void OnDrop()
	{
		isGravity = true;
	}
	
	/// <summary>
	/// Before OnDrop this changes nothing visible, because vertical speed is only taken from the
	/// lift once gravity is on.
	/// </summary>
	public void AddSpeed(float speed)
	{
		m_jumpPower += speed;
	}
}
