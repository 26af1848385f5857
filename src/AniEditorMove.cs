/*
 * Drives a preview character's vertical movement and animation clips as a small state machine.
 * Each frame Update clamps fall speed, caps the time step, moves the transform by the vertical
 * velocity, then runs the check for the current MoveType, which switches states around the ground
 * line y = 90. The public On* methods are the input entry points: most ignore input while the
 * "cry" clip plays, and state changes leave a playing "fast" clip in place. Giant scales the
 * sprite in a coroutine separate from movement.
 */
using UnityEngine;
using System.Collections;

public class AniEditorMove : MonoBehaviour {

	public enum MoveType {
		Run,
		Jump,
		Slide,
		Damage,
		Drop,
	};
	
	// 중력 가속도.
	private float m_gravity = 4687.5f;
	
	// 최대 중력 속도
	private const float m_max_velocity_y = 810f;
	
	// 점프 초기 속도.
	private float m_jumpPower = 1078f;
	
	private const float m_groundLimitSize = 10f;
	
	
	
	
	
	private float m_dropPositionY;
	
	private tk2dAnimatedSprite m_sprite;
	
	public MoveType m_moveType;
	
	/// <summary>
	/// Only y moves the character; x is reset to 480 every frame and is only reported through
	/// m_moveSpeedX.
	/// </summary>
	private Vector2 m_velocity;
	
	private int m_jumpCount;
	
	private BoxCollider boxCollider;
	
	private BoxCollider m_groundCollider;
	
	/// <summary>
	/// Clip that was playing when a slide began, so OnUnSlide can go back to "fast".
	/// </summary>
	tk2dSpriteAnimationClip m_beforeClip;
	
	bool isGiant = false;
	/// <summary>
	/// False while a Giant coroutine runs, so OnGiant cannot start a second one.
	/// </summary>
	bool isFinishedGiantAni = true;
	
	public GameObject m_takeBoard{get;internal set;}
	/// <summary>
	/// Horizontal distance for this frame, which is 480 times the capped step; for example 480 ×
	/// 0.02 = 9.6.
	/// </summary>
	public float m_moveSpeedX{get;internal set;}
	// Use this for initialization
	void Start () {
		m_sprite = GetComponent<tk2dAnimatedSprite>();
		Transform bc = transform.gameObject.transform.FindChild("BoardCollider");
		
		if(bc != null) m_groundCollider =  bc.gameObject.GetComponent<BoxCollider>();
		
		m_sprite.Play("ready");
		
		// When the damage clip finishes, this delegate returns the character to Run.
		m_sprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(AnimationCompleteDelegate);
	}
	
	public void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		if(sprite.GetClipIdByName("damage") == clipId)
		{
			Run();
		}
	}
	void OnEnable()
	{
	}
	//점프대 점프
	public void OnSpringJump() 
	{
		m_moveType = MoveType.Jump;
		// Works from any state and gives twice the normal power, 2156.
		m_velocity.y = m_jumpPower * 2f;
		m_sprite.Play("jump");
	}
	
	void Jump()
	{
		if(m_moveType == MoveType.Run || m_moveType == MoveType.Slide)
		{
			m_moveType = MoveType.Jump;
			m_velocity.y = m_jumpPower;
			m_jumpCount = 1;
			if(m_sprite.CurrentClip != m_sprite.GetClipByName("fast"))
				m_sprite.Play("jump");
		}
		else if(m_moveType == MoveType.Jump || m_moveType == MoveType.Drop)
		{
			++m_jumpCount;
			m_moveType = MoveType.Jump;
			m_velocity.y = m_jumpPower;
			if(m_sprite.CurrentClip != m_sprite.GetClipByName("fast"))
				m_sprite.Play("jump2");
		}

	}
	
	void Drop()
	{
		// At or below the ground line y = 90, the call leaves both the state and the clip
		// unchanged.
		if(transform.position.y <= 90f )
		{
			return;
		}
		
		m_moveType = MoveType.Drop;
		
		if(m_sprite.CurrentClip != m_sprite.GetClipByName("fast"))
			m_sprite.Play("down");
	}
	
	void Slide()
	{
		if(m_moveType != MoveType.Run) return;
		
		m_beforeClip = m_sprite.CurrentClip;
		m_moveType = MoveType.Slide;
		m_sprite.Play("slide");
	}
	
	void Run()
	{
		m_moveType = MoveType.Run;
		m_velocity.y = 0f;
		
		if(m_sprite.CurrentClip != m_sprite.GetClipByName("fast"))
			m_sprite.Play("run");
	}
	
	/// <summary>
	/// Update has no Damage branch, so the character holds its height until the damage clip ends
	/// and Run is called.
	/// </summary>
	public void Damage()
	{
		m_velocity.y = 0f;
		m_moveType = MoveType.Damage;
		m_sprite.Play("damage");
	}
	
	public void Fast()
	{
		m_sprite.Play("fast");
	}
	
	void FixedUpdate()
	{
	}
	// Update is called once per frame
	void Update () {
		
		if( m_velocity.y < -m_max_velocity_y)
		{
			m_velocity.y = -m_max_velocity_y;
		}
		float dt = Time.deltaTime;
		// A long frame moves at most 0.03 s worth; for example 810 × 0.03 = 24.3 units down.
		if( dt > 0.03f ) dt = 0.03f;

		m_velocity.x = 480f;
		m_moveSpeedX = m_velocity.x * dt;
		float deltaY = m_velocity.y * dt;

		transform.Translate( new Vector3(0,deltaY,0) );
		if(m_moveType == MoveType.Run)
		{
			UpdateRunState();
		}
		else if(m_moveType == MoveType.Jump)
		{
			UpdateJumpState();
		}
		else if(m_moveType == MoveType.Slide)
		{
			UpdateSlideState();
		}
		else if(m_moveType == MoveType.Drop)
		{
			UpdateDropState();
		}
		else if(m_moveType == MoveType.Damage)
		{
		}
	}
	
	public void OnRun()
	{
		if(m_sprite.CurrentClip == m_sprite.GetClipByName("cry"))  return;
		Run();
	}
	
	public void OnJump()
	{
		if(m_sprite.CurrentClip == m_sprite.GetClipByName("cry"))  return;
		Jump();
	}
	
	
	public void OnSlide()
	{
		if(m_sprite.CurrentClip == m_sprite.GetClipByName("cry"))  return;
		Slide();
	}
	
	public void OnUnSlide()
	{
		if(m_moveType == MoveType.Slide)
		{
			// Returns to "fast" only if the slide started while it played; otherwise Run plays the
			// run clip.
			if(m_beforeClip != null && m_beforeClip == m_sprite.GetClipByName("fast"))
			{
				m_sprite.Play("fast");
				m_moveType = MoveType.Run;
			}
			else
			{
				Run();
			}
		}
	}
	
	public void OnDamage()
	{
		Damage();
	}
	
	public void OnFast()
	{
		if(m_sprite.CurrentClip == m_sprite.GetClipByName("fast"))
		{
			m_sprite.Play("run");
			Run();
			return;
		}
		Fast();
	}
	
	public void OnGiant()
	{
		if(false == isFinishedGiantAni) return;
		StartCoroutine("Giant",!isGiant);
	}
	
	IEnumerator Giant( bool value )
	{
		float m_speed = 1f;
		bool isFinish = false;
		isFinishedGiantAni = false;
		
		do{
			if(value)
			{
				// Grows by m_speed × deltaTime per frame, so going from 1 to 2 takes about one
				// second; the last step can overshoot 2.
				if(m_sprite.scale.x < 2)
				{
					m_sprite.scale = new Vector3(m_sprite.scale.x + m_speed * Time.deltaTime,m_sprite.scale.y + m_speed * Time.deltaTime,1);
				}
				else
				{
					isFinish = true;
					isGiant = true;
				}
				yield return null;
			}
			else
			{
				if(m_sprite.scale.x > 1)
				{
					m_sprite.scale = new Vector3(m_sprite.scale.x - m_speed * Time.deltaTime,m_sprite.scale.y - m_speed * Time.deltaTime,1);
				}
				else
				{
					isFinish = true;
					isGiant = false;
				}
				yield return null;
			}
		}while(isFinish == false);
		
		isFinishedGiantAni = true;
	}
	
	void UpdateRunState()
	{
		if( transform.position.y > 90f )
		{
			Drop();
		}
	}
	
	void UpdateDropState()
	{
		if( transform.position.y <= 90f )
		{
			// Landing snaps exactly onto y = 90 before switching to Run.
			transform.position = new Vector3(transform.position.x, 90f, transform.position.z);
			Run();
			return;
		}
		
		// Gravity uses the raw Time.deltaTime, not the capped step used for movement.
		m_velocity.y -= m_gravity * Time.deltaTime;
	}
	
	
	void UpdateJumpState()
	{
		m_velocity.y -= m_gravity * Time.deltaTime;
		
		// After a ground jump this point is reached in about 1078 / 4687.5 ≈ 0.23 s.
		if( m_velocity.y < 0 )
		{
			Drop();
		}
	}
	
	void UpdateSlideState()
	{
		if( transform.position.y > 90f )
		{
			Drop();
		}
	}
}
