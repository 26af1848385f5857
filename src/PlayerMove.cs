using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The runner's controller in a normal run: GameTutorial's state machine without the lesson gating.
/// Touch 0 jumps (again in the air up to m_maxJumpCount), touch 1 slides, or drops through a board
/// that can be dropped through. During a character skill the character steers instead
/// (PlayerCharacter.OnUpdateInSkill sets the velocity) and the touches and boards are left alone.
/// </summary>
public class PlayerMove : MonoBehaviour 
{
	public enum MoveType
	{
		Run = 0,
		Jump,
		Slide,
		Damage,
		Drop,
	}

	/// <summary>
	/// How a skill steers the runner; NORMAL, the only kind the characters use, hands the vertical
	/// velocity to the character.
	/// </summary>
	public enum ControllType
	{
		NORMAL,
	}

	public GameObject m_takeBoard{get; internal set;}

	public float m_moveSpeedX {get; internal set;}

	// The constants are GameTutorial's: fall cap, ground margin, drop-through speed, gravity, jump.
	private const float m_max_velocity_y = 810.0f;

	private const float m_groundLimitSize = 10.0f;

	private const float m_dropPower = -500.0f;

	private float m_gravity = 5437.5f; 
	private float m_jumpPower = 1150.0f;

	tk2dAnimatedSprite m_sprite;

	private float m_dropPositionY;

	public MoveType m_moveType = MoveType.Run;

	Vector2 m_velocity;
	int m_jumpCount = 0;

	BoxCollider m_groundCollider;

	bool m_isSkill = false;

	// Distance run or slid since the last dust particle; one is made every 40 units.
	float m_moveParticleGab = 0;
	float m_slideParticleGab = 0;

	void Awake()
	{
		m_sprite = GetComponent<tk2dAnimatedSprite>();

		Transform boardCollider = this.gameObject.transform.FindChild("BoardCollider");
		if (boardCollider != null)
		{
			m_groundCollider = boardCollider.gameObject.GetComponent<BoxCollider>();
		}
	}

	// The fever stage and the tutorial move the runner without it, so a belt taken here ends here.
	void OnDisable()
	{
		Player.Instance.m_isTakedBelt = false;
	}

	/// <summary>
	/// When isStart is false (back from the fever stage) the sprite is put back at y 480 and plays
	/// "down" rather than starting the clock.
	/// </summary>
	public void StartStage(bool isStart)
	{
		if(isStart)
			TimeManager.Instance.OnStart();
		else
		{
			Vector3 positon = m_sprite.transform.position;
			positon.y = 480;

			m_sprite.transform.position = positon;

			m_sprite.Play("down");
		}
	}

	public Vector2 GetVelocity()
	{
		return m_velocity;
	}

	public void SetVelocity(Vector2 velocity)
	{
		m_velocity = velocity;
	}

	public void OnStartSkill(ControllType type)
	{
		m_isSkill = true;
		UnTakeBoard();

		ObjectManager.Instance.MakeFastRun1Particle(transform.position);
	}

	public void OnEndSkill()
	{
		m_isSkill = false;

		ObjectManager.Instance.MakeRiderParticle(transform.position);
	}

	public void OnSpringJump()
	{
		SoundManager.Instance.PlaySound("spring");
		m_moveType = MoveType.Jump;
		// Twice the normal jump power; m_jumpCount is left as it was.
		m_velocity.y = m_jumpPower * 2;

		if(!Player.Instance.m_effectFastRun.enabled)
			m_sprite.Play("jump");
	}

	public void OnJuGGuMiJump()
	{
		m_jumpCount = 1;

		m_moveType = MoveType.Jump;
		m_velocity.y = m_jumpPower;

		if(!Player.Instance.m_effectFastRun.enabled) 
			m_sprite.Play("jump");
	}

	/// <summary>
	/// Called by a conveyor belt each frame the runner stands on it: Player doubles the speed for
	/// that frame.
	/// </summary>
	public void OnBeltMove()
	{
		Player.Instance.m_isTakedBelt = true;
	}

	private void Jump()
	{
		// Clears the drop-through height so the board the player just left can be landed on again.
		m_dropPositionY = 0;

		if (m_moveType == MoveType.Run || m_moveType == MoveType.Slide)
		{
			m_moveType = MoveType.Jump;
			m_velocity.y = m_jumpPower;

			m_jumpCount = 1;

			if (!Player.Instance.m_effectFastRun.enabled) 
				m_sprite.Play("jump");

			if(Player.Instance.m_effectGiant.enabled)
				SoundManager.Instance.PlaySound("Boots_giant_jump");
			else
				SoundManager.Instance.PlaySound("Boots_jump");

			ObjectManager.Instance.MakeJumpParticle(transform.position);
			GameManager.Instance.OnJump();
		}
		else if (m_moveType == MoveType.Jump || m_moveType == MoveType.Drop)
		{
			// The counter goes up even past the limit, so further taps in the air do nothing until
			// the next ground jump sets it back to 1.
			m_jumpCount++;

			if (m_jumpCount <= Player.Instance.m_playerCharacter.m_maxJumpCount)
			{
				m_moveType = MoveType.Jump;
				m_velocity.y = m_jumpPower;

				if (!Player.Instance.m_effectFastRun.enabled)
					m_sprite.Play("jump2");

				if(Player.Instance.m_effectGiant.enabled)
					SoundManager.Instance.PlaySound("Boots_giant_jump");
				else
					SoundManager.Instance.PlaySound("Boots_jump");

				ObjectManager.Instance.MakeJumpParticle(transform.position);
				GameManager.Instance.OnDoubleJump();
			}
		}

		Player.Instance.SetNormalCollider();
	}

	/// <summary>
	/// Like the tutorial, the drop and the landing go through GameManager, which passes them to the
	/// character, the pet and the jewelry.
	/// </summary>
	private void Drop()
	{
		// Under fast run, giant or avoid the player never drops at or below y 89, the ground.
		if(IsAntiDrop())
		{
			if(transform.position.y <= 89)
			{
				return;
			}
		}

		GameManager.Instance.OnDrop();
		m_moveType = MoveType.Drop;

		if(Player.Instance.m_effectFastRun.enabled == false)
			m_sprite.Play("down");

		Player.Instance.SetNormalCollider();
	}

	private void Slide()
	{
		if (m_moveType != MoveType.Run) 
			return;

		if(m_takeBoard == null)
			return;

		// On a board that can be dropped through, a slide turns into a drop, and the board's height
		// is kept so isTakeBoard will not land on it again straight away.
		if(m_takeBoard.GetComponent<Tile>().IsCanDropDown())
		{
			m_dropPositionY = transform.position.y;

			m_velocity.y = m_dropPower;

			Drop();

			GameManager.Instance.OnBoardDown();
		}
		else
		{
			GameManager.Instance.OnSlideEnter();
			m_moveType = MoveType.Slide;
			m_sprite.Play("slide");

			Player.Instance.SetSlideCollider();

			if(Player.Instance.m_effectGiant.enabled)
				SoundManager.Instance.PlaySound("giant_slide");
			else
				SoundManager.Instance.PlaySound(string.Format("ch{0:00}_slide", (short)Player.Instance.m_playerCharacter.m_characterType));
		}
	}

	private void UnSlide()
	{
		if (m_moveType == MoveType.Slide)
			Run();
	}

	private void Run()
	{
		m_moveType = MoveType.Run;
		m_velocity.y = 0;

		if(GetComponent<PlayerEffectFastRun>().enabled )
		{
			if(m_sprite.GetClipByName("fast") != null)
			{
				m_sprite.Play("fast");
			}
			else
			{
				m_sprite.Play("run");
			}
		}			
		else
			m_sprite.Play("run");

		Player.Instance.SetNormalCollider();
	}

	void Update() 
	{
		// Undoes any rotation each frame so the player stays upright.
		if (transform.localEulerAngles != Vector3.zero)
		{
			transform.localEulerAngles -= transform.localEulerAngles;
		}

		// Nothing moves while dead, paused, or still in the cage before the start jump.
		if (Player.Instance.m_playerCharacter.IsDead() || Time.timeScale == 0 ||
			Player.Instance.m_state == Player.State.Ready)
			return;

		if (m_isSkill)
			Player.Instance.m_playerCharacter.OnUpdateInSkill();
		else
			CheckController();

		if (m_velocity.y < -m_max_velocity_y)
			m_velocity.y = -m_max_velocity_y;

		// The frame time is capped at 0.03 s, so a long frame cannot move the player far enough
		// vertically to pass through a board.
		float correctValue = Time.deltaTime;
		if (correctValue > 0.03f)
		{
			correctValue = 0.03f;
		}

		Player.Instance.m_playerCharacter.CheckCoolSkill(correctValue);
		Player.Instance.m_playerCharacter.CheckBuffSkill(correctValue);

		m_velocity.x = 480;

		// A belt under the runner sets it again through OnTakedBoard.
		Player.Instance.m_isTakedBelt = false;
		if(m_takeBoard != null )
			m_takeBoard.GetComponent<Tile>().OnTakedBoard();

		m_moveSpeedX = m_velocity.x;

		float y = m_velocity.y * correctValue;
		transform.Translate(new Vector3(0, y, 0));

		// Distance and stamina use the real frame time and the player's speed.
		float length = Player.Instance.GetMoveSpeedX() * Time.deltaTime;
		Player.Instance.OnDecreaseStamina(length);
		GameManager.Instance.OnAddDistance(length);

		if (m_isSkill)
			return;

		if(m_moveType == MoveType.Run)
		{
			UpdateRunState();
		}
		else if(m_moveType == MoveType.Jump)
		{
			UpdateJumpState();
		}
		else if( m_moveType == MoveType.Slide)
		{
			UpdateSlideState();
		}
		else if(m_moveType == MoveType.Drop)
		{
			UpdateDropState();
		}
	}

	void CheckController()
	{
		// Touch 0 is jump; touch 1 is slide while held and un-slide when released or idle.
		if (ControllerPanel.Instance.GetTouchState(0) == ControllerPanel.State.DOWN)
		{
			Jump();
		}

		switch( ControllerPanel.Instance.GetTouchState(1) )
		{
		case ControllerPanel.State.DOWN:
		case ControllerPanel.State.PRESS:
			Slide();
			break;
		case ControllerPanel.State.UP:
		case ControllerPanel.State.NONE:
			UnSlide();
			break;
		}
	}

	void TakeBoard( GameObject board )
	{
		Vector3 position = transform.position;
		position.y = board.transform.position.y;
		transform.position  = position;

		board.GetComponent<Tile>().OnTakeBoard();
		m_takeBoard = board;  
	}

	void UnTakeBoard()
	{
		if(m_takeBoard != null)
		{ 	
			m_takeBoard.GetComponent<Tile>().OnUnTakeBoard();
			m_takeBoard = null;
		}
	} 

	void UpdateRunState()
	{
		if(isTakeBoard() == false)
		{
			Drop();
			return;
		}

		if(Player.Instance.IsRun())
		{
			m_moveParticleGab += Time.deltaTime * Player.Instance.GetMoveSpeedX();
			if(m_moveParticleGab >= 40)
			{
				m_moveParticleGab = 0;
				Vector3 moveParticlePosition = transform.position;
				moveParticlePosition.x -= m_groundLimitSize;

				ObjectManager.Instance.MakeMoveParticle(moveParticlePosition);
			}
		}
	}

	bool IsAntiDrop()
	{
		if(Player.Instance.m_effectFastRun.enabled == true 
		   || Player.Instance.m_effectGiant.enabled == true 
		   || Player.Instance.m_effectAvoid.enabled == true)
		{
			return true;
		}

		return false;
	}

	void UpdateDropState()
	{
		if(IsAntiDrop() )
		{
			if(transform.position.y <= 90)
			{
				GameManager.Instance.OnEnterBoard();

				Run();
				return;
			}
		}

		m_velocity.y -= m_gravity * Time.deltaTime;

		if(isTakeBoard() == true)
		{
			GameManager.Instance.OnEnterBoard();

			Run();

			Vector3 landingPosition = transform.position;
			landingPosition.x -= m_groundLimitSize;

			ObjectManager.Instance.MakeLandingParticle(landingPosition);
		}
		else
		{
			// Falling below y -400 without landing on a board kills the player.
			if(transform.position.y <= -400)
			{
				Player.Instance.OnDead();
			}
		}
	}

	void UpdateJumpState()
	{
		m_velocity.y -= m_gravity * Time.deltaTime;
		if(m_velocity.y < 0)
			Drop();
	}

	void UpdateSlideState()
	{
		GameManager.Instance.OnSlide();

		if(isTakeBoard() == false)
		{		
			// With an anti-drop effect, sliding off a board keeps the slide only at ground height
			// (y 90 or lower).
			if(IsAntiDrop() == false || transform.position.y > 90)
				Drop();
		}

		m_slideParticleGab += Time.deltaTime * Player.Instance.GetMoveSpeedX();
		if(m_slideParticleGab >= 40)
		{
			m_slideParticleGab = 0;
			Vector3 slideParticlePosition = transform.position;
			slideParticlePosition.x -= m_groundLimitSize;

			ObjectManager.Instance.MakeSlideParticle(slideParticlePosition);
		}
	}

	/// <summary>
	/// Has side effects: always releases the current board first, then takes the first board that
	/// overlaps the ground collider.
	/// </summary>
	bool isTakeBoard()
	{
		UnTakeBoard();

		if(ObjectManager.Instance.m_activeGameObjectDictionary.ContainsKey(Tile.Type.Board) == false)
			return false;

		LinkedList<GameObject> list = ObjectManager.Instance.m_activeGameObjectDictionary[Tile.Type.Board];

		foreach(GameObject obj in list)
		{
			BoxCollider collider = obj.GetComponent<BoxCollider>();

			Bounds targetBounds = collider.bounds;					
			if(targetBounds.Intersects( m_groundCollider.bounds ))
			{
				Vector3 tilePosition = obj.transform.position;

				// Ignores the board being dropped through, found by an exact match on its height.
				if (tilePosition.y == m_dropPositionY)
					return false;

				m_dropPositionY = 0;

				TakeBoard(obj);

				return true;
			}
		}

		return false;
	}
}
