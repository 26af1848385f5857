/*
 * Runs the player's movement in the tutorial stage and pauses it at each lesson. Each Update polls
 * two touch slots, then, unless the player is dead, time is stopped or the player is in Ready, it
 * moves the object vertically by its velocity and runs the update for the current state (Run,
 * Jump, Slide or Drop). The point methods set a permission flag, show a step in the TutorialBox
 * and pause tutorial time. The matching input clears the flag, hides the box, resumes time and
 * does the move. Landing is found by scanning the active Board tiles for one whose box overlaps
 * the BoardCollider child.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class GameTutorial : MonoBehaviour 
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
	/// Board tile the player stands on, set by TakeBoard. Each isTakeBoard scan first clears it
	/// through UnTakeBoard. Slide does nothing while it is null.
	/// </summary>
	public GameObject m_takeBoard{get; internal set;}

	/// <summary>
	/// Written in every active Update from m_velocity.x: 480, or 0 once OnEndTutorial has run.
	/// </summary>
	public float m_moveSpeedX {get; internal set;}


	/// <summary>
	/// Update clamps m_velocity.y to no lower than -810 before moving.
	/// </summary>
	private const float m_max_velocity_y = 810.0f;

	/// <summary>
	/// Horizontal offset taken off the player's x when placing landing and slide particles.
	/// </summary>
	private const float m_groundLimitSize = 10.0f;

	/// <summary>
	/// Starting vertical velocity when sliding on a board that allows dropping down through it.
	/// </summary>
	private const float m_dropPower = -500.0f;

	/// <summary>
	/// Subtracted from m_velocity.y per second in Jump and Drop. With a jump power of 1150 the rise
	/// ends after about 1150 / 5437.5 ≈ 0.21 s, when UpdateJumpState switches to Drop.
	/// </summary>
	private float m_gravity = 5437.5f; 
	private float m_jumpPower = 1150.0f;


    private TutorialBox m_totorialBox;

    /// <summary>
    /// Each flag is set by its point method while a prompt is open and checked by the matching
    /// input handler. Without its flag the handler does nothing.
    /// </summary>
    private bool m_isCanJump;
    private bool m_isCanSlide;
    private bool m_isCanUnSlide;
    private bool m_isCanDown;
    

	tk2dAnimatedSprite m_sprite;


	/// <summary>
	/// Height of the board the player dropped down from. isTakeBoard ignores a board at exactly
	/// this y, so the player falls through it. Jump or landing on another board resets it to 0.
	/// </summary>
	private float m_dropPositionY;
	
    
    public MoveType m_moveType = MoveType.Run;

    public float m_moveX { get; set; }
    Vector2 m_velocity;
    /// <summary>
    /// Jumps made since leaving the ground. Compared against the character's m_maxJumpCount.
    /// </summary>
    int m_jumpCount = 0;


	private Vector2 m_beforeVelocity = Vector2.zero;

	BoxCollider boxCollider;
	/// <summary>
	/// Box on the "BoardCollider" child. Its bounds are tested against the board tiles in
	/// isTakeBoard. It stays null if that child is absent.
	/// </summary>
	BoxCollider m_groundCollider;

    private void Awake()
    {   
        m_totorialBox = transform.FindChild("TutorialBox").GetComponent<TutorialBox>();

        m_sprite = Player.Instance.GetComponent<tk2dAnimatedSprite>();

        Transform boardCollider = this.gameObject.transform.FindChild("BoardCollider");
        if (boardCollider != null)
        {
            m_groundCollider = boardCollider.gameObject.GetComponent<BoxCollider>();
        }
    }

    /// <summary>
    /// m_sprite comes from the Player singleton, so every Play call in this class animates the
    /// player's sprite.
    /// </summary>
    void Start()
    {
        m_sprite = Player.Instance.GetComponent<tk2dAnimatedSprite>(); 


        Transform boardCollider = this.gameObject.transform.FindChild("BoardCollider");
        if (boardCollider != null)
        {
            m_groundCollider = boardCollider.gameObject.GetComponent<BoxCollider>();
        }

        
		
        m_sprite.Play("ready");
    }
	

    
	/// <summary>
	/// With true, starts the timer. With false, sets the sprite's y to 480 and plays "down".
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

    void OnEnable()
    {

    }


    /// <summary>
    /// When the box reports the tutorial as finished, shows the End step with 3.
    /// </summary>
    void OnDisable()
    {
        if (m_totorialBox.isEndTutorial())
        {
            m_totorialBox.SetStep(TutorialBox.TutorialType.End, 3);
        }
    }



    public void StartStage()
    {
        TimeManager.Instance.OnStart();
    }
    

    public GameTutorial.MoveType GetMoveType()
    {
        return m_moveType;
    }

    /// <summary>
    /// Sets twice the jump power (2300) whatever the current state, and leaves m_jumpCount
    /// unchanged.
    /// </summary>
    public void SpringJump()
    {
        SoundManager.Instance.PlaySound("spring");
        m_moveType = MoveType.Jump;
        m_velocity.y = m_jumpPower * 2;

        if(!Player.Instance.m_effectFastRun.enabled)
            m_sprite.Play("jump");
    }

    /// <summary>
    /// From Run or Slide it starts a first jump with count 1. From Jump or Drop it increments the
    /// count and jumps again only while the count is at most the maximum. For example, with a
    /// maximum of 2 the third press makes the count 3 and is ignored.
    /// </summary>
    private void Jump()
    {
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
        }
        else if (m_moveType == MoveType.Jump || m_moveType == MoveType.Drop)
        {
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
            }
        }
        
        Player.Instance.SetNormalCollider();
    }

	/// <summary>
	/// During an anti-drop effect at y ≤ 89 it returns without changing state. With
	/// isNonChangeMotion true, the current clip keeps playing.
	/// </summary>
	private void Drop(bool isNonChangeMotion = false)
	{
		if(IsAntiDrop())
		{
			if(transform.position.y <= 89)
			{
				return;
			}
		}
		
		GameManager.Instance.OnDrop();
		m_moveType = MoveType.Drop;

        if(Player.Instance.m_effectFastRun.enabled == false && isNonChangeMotion == false)
		    m_sprite.Play("down");

		
		Player.Instance.SetNormalCollider();
	}
    
	/// <summary>
	/// Only acts from Run on a board. A tile that allows dropping down records its y and sends the
	/// player into Drop, so the scan skips that board. Any other tile starts a slide with the slide
	/// collider.
	/// </summary>
	private void Slide()
	{
		if (m_moveType != MoveType.Run) 
			return;

		if(m_takeBoard == null)
			return;
		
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

			// Giant uses one shared sound. Other characters use a two-digit type, for example type
			// 3 plays "ch03_slide".
			if(Player.Instance.m_effectGiant.enabled)
				SoundManager.Instance.PlaySound("giant_slide");
			else
				SoundManager.Instance.PlaySound(string.Format("ch{0:00}_slide", (short)Player.Instance.m_playerCharacter.m_characterType));
		}
    }

    /// <summary>
    /// Ground state with zero vertical velocity. Plays "fast" only if the fast-run effect is on and
    /// that clip exists.
    /// </summary>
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

    
    void FixedUpdate() 
    {
       
    }

    
    void Update() 
	{ 
        // Input is polled before the early return below, so taps are handled even in frames where
        // movement is skipped.
        CheckController();

        
        if (transform.localEulerAngles != Vector3.zero)
        {
            // Subtracting the angles from themselves zeroes any rotation.
            transform.localEulerAngles -= transform.localEulerAngles;
        }

        if (Player.Instance.m_playerCharacter.IsDead() || Time.timeScale == 0 ||
            Player.Instance.m_state == Player.State.Ready)
            return;


        if (m_velocity.y < -m_max_velocity_y)
            m_velocity.y = -m_max_velocity_y;

        // Caps the vertical step. For example, a 0.05 s frame moves y by velocity × 0.03. Distance
        // and stamina below still use the uncapped Time.deltaTime.
        float correctValue = Time.deltaTime;
        if (correctValue > 0.03f)
        {
            correctValue = 0.03f;
        }

        Player.Instance.m_playerCharacter.CheckCoolSkill(correctValue);
        Player.Instance.m_playerCharacter.CheckBuffSkill(correctValue);

		// Horizontal speed is only recorded in m_moveSpeedX. The transform is moved only along y.
		m_velocity.x = 480;

        if (m_isEndTutorial == true)
            m_velocity.x = 0;

		if(m_takeBoard != null )
			m_takeBoard.GetComponent<Tile>().OnTakedBoard();
		
		m_moveSpeedX = m_velocity.x;
		
		
        float y = m_velocity.y * correctValue;
       
        transform.Translate(new Vector3(0, y, 0));
		
		
		float length = Player.Instance.GetMoveSpeedX() * Time.deltaTime ;
		Player.Instance.OnDecreaseStamina(length);
		GameManager.Instance.OnAddDistance(length);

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
		// Slot 0 jumps only on DOWN. Slot 1 slides on DOWN or PRESS and calls OnUnSlide on UP or
		// NONE, so OnUnSlide runs in every frame that has no slot-1 touch.
		switch( ControllerPanel.Instance.GetTouchState(0) )
		{
		case ControllerPanel.State.DOWN:
			OnJump();
			break;
		case ControllerPanel.State.PRESS:
			break;
		case ControllerPanel.State.UP:
			break;
		case ControllerPanel.State.NONE:
			break;
		}

		switch( ControllerPanel.Instance.GetTouchState(1) )
		{
		case ControllerPanel.State.DOWN:
			OnSlide();
			break;
		case ControllerPanel.State.PRESS:
			OnSlide();
			break;
		case ControllerPanel.State.UP:
			OnUnSlide();
			break;
		case ControllerPanel.State.NONE:
			OnUnSlide();
			break;
		}
	}

    /// <summary>
    /// Ignored while the "dead" clip plays or timeScale is 0.
    /// </summary>
    public void OnRun()
    {
        if (m_sprite.CurrentClip == m_sprite.GetClipByName("dead") ||
            Time.timeScale == 0)
            return;
        
        Run();
    }

	/// <summary>
	/// Checked on landing: a jump is replayed when the flag is set and less than 0.3 s has passed.
	/// </summary>
	private float m_pushJumpElpasedTime = 0;
	private bool m_pushJumpButton = false;
    public void OnJump()
    {
        // One-shot: the flag is cleared, so later taps are ignored until OnJumpPoint runs again.
        if (m_isCanJump)
        {
            m_totorialBox.OnEndShow();

            m_isCanJump = false;
            TimeManager.Instance.OnTutorialResume();

            Jump();
        }
    }
    
    /// <summary>
    /// Set by OnEndTutorial. Update then sets horizontal velocity to 0.
    /// </summary>
    bool m_isEndTutorial = false;
    
    public void OnSlide()
    {
        // During the slide prompt this runs on every held frame. Once the state is Slide, Slide
        // returns early because it needs Run. The down prompt is one-shot.
        if (m_isCanSlide && !m_isCanUnSlide)
        {
            m_totorialBox.OnEndShow();
            Slide();
            TimeManager.Instance.OnTutorialResume();
        }
        else if(m_isCanDown)
        {
            m_isCanDown = false;
            m_totorialBox.OnEndShow();
            Slide();
            TimeManager.Instance.OnTutorialResume();
        }
    }

    public void OnUnSlide()
    {
        // Letting go while sliding during the slide prompt reopens it with localized text and
        // pauses again. During the unslide prompt, letting go clears both flags, resumes and
        // returns to Run.
        if (m_isCanSlide && !m_isCanUnSlide)
        {
            if(m_moveType == MoveType.Slide)
                OnReSlidePoint();
        }
        else if (m_isCanUnSlide)
        {
            m_totorialBox.OnEndShow();

            m_isCanSlide = false;
            m_isCanUnSlide = false;
            TimeManager.Instance.OnTutorialResume();

            Run();
        }
    }

    /// <summary>
    /// Snaps the player's y to the board's y before recording it.
    /// </summary>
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
		}
	}
	
	/// <summary>
	/// True while the fast-run, giant or avoid effect is enabled. Drop and the Drop and Slide
	/// updates then treat y ≈ 90 as a floor.
	/// </summary>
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

	/// <summary>
	/// With anti-drop, reaching y ≤ 90 lands in Run. Otherwise gravity is applied and boards are
	/// scanned. Landing plays a particle 10 units left. With no board, y ≤ -400 kills the player.
	/// </summary>
	void UpdateDropState()
	{
		if(IsAntiDrop() )
		{
			if(transform.position.y <= 90)
			{
				GameManager.Instance.OnEnterBoard();
				
				Run();
				
				
				
				if(m_pushJumpButton == true && m_pushJumpElpasedTime < 0.3f)
				{
					m_pushJumpButton = false;
					Jump();
				}
				
				return;
			}
		}
		
		float oldVelocityY = m_velocity.y;
		
		m_velocity.y -= m_gravity * Time.deltaTime;
		
		if(isTakeBoard() == true)
		{
			GameManager.Instance.OnEnterBoard();
			
			Run();
			
			if(m_pushJumpButton == true && m_pushJumpElpasedTime < 0.3f)
			{
				m_pushJumpButton = false;
				Jump();
			}
			
			Vector3 landingPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			landingPosition.x -= m_groundLimitSize;
			
			ObjectManager.Instance.MakeLandingParticle(landingPosition);
		}
		else
		{
			Vector3 position = transform.position;
			
			if(position.y <= -400)
			{
				Player.Instance.OnDead();
			}
		}
	}
	
	/// <summary>
	/// Boards are checked only in Drop, so the player passes through boards while rising.
	/// </summary>
	void UpdateJumpState()
	{
		float oldVelocityY = m_velocity.y;
		m_velocity.y -= m_gravity * Time.deltaTime;
		if(m_velocity.y < 0)
			Drop();
	}

	void UpdateSlideState()
	{
		// Leaving the board drops the player unless anti-drop holds at y ≤ 90.
		GameManager.Instance.OnSlide();
		
		if(isTakeBoard() == false)
		{		
			if(IsAntiDrop() == false || transform.position.y > 90)
				Drop();
		}
		
		// Counts distance travelled, not time: a particle appears every 40 units of movement.
		slideParticleElpasedTime += Time.deltaTime * Player.Instance.GetMoveSpeedX();
		if(slideParticleElpasedTime >= 40)
		{
			slideParticleElpasedTime = 0;
			Vector3 slideParticlePosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			slideParticlePosition.x -= m_groundLimitSize;
			
			ObjectManager.Instance.MakeSlideParticle(slideParticlePosition);
		}
	}
	
	/// <summary>
	/// Static, so the counter is shared by all instances and kept between them.
	/// </summary>
	static float slideParticleElpasedTime = 0;

	/// <summary>
	/// Releases the current board first, then takes the first overlapping board in list order.
	/// Returns false if no Board list exists or the overlapping board sits at m_dropPositionY.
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
				
                if (tilePosition.y == m_dropPositionY)
                    return false;

                m_dropPositionY = 0;
				
				TakeBoard(obj);
				
				return true;
			}
		}
		
		return false;
	}

    
	/// <summary>
	/// Forces a first jump from any state without sound, collider change or jump-count check.
	/// </summary>
	public void OnJuGGuMiJump()
	{
		m_jumpCount = 1;
		
		m_moveType = MoveType.Jump;
		m_velocity.y = m_jumpPower;

		if(!Player.Instance.m_effectFastRun.enabled) 
			m_sprite.Play("jump");
	}


    #region Point

    /// <summary>
    /// Each point below sets its flag, shows its step with 100 and pauses tutorial time.
    /// </summary>
    public void OnJumpPoint()
    {
        m_isCanJump = true;

        m_totorialBox.SetStep(TutorialBox.TutorialType.Jump, 100);

        TimeManager.Instance.OnTutorialPause();
    }

    public void OnSlidePoint()
    {
        m_isCanSlide = true;

        m_totorialBox.SetStep(TutorialBox.TutorialType.Slide, 100);

        TimeManager.Instance.OnTutorialPause();
    }

    public void OnDownPoint()
    {
        m_isCanDown = true;

        m_totorialBox.SetStep(TutorialBox.TutorialType.Down, 100);

        TimeManager.Instance.OnTutorialPause();
    }

    public void OnReSlidePoint()
    {
        m_isCanSlide = true;

        // Uses the localized "100" text instead of a step.
        m_totorialBox.SetText(LocalizationManager.Instance.GetGameTutorial("100"), TutorialBox.TutorialType.Slide, 100);

        TimeManager.Instance.OnTutorialPause();
    }

    public void OnUnSlidePoint()
    {
        m_isCanUnSlide = true;

        m_totorialBox.SetStep(TutorialBox.TutorialType.UnSlide, 100);

        TimeManager.Instance.OnTutorialPause();
    }

    #endregion

    bool isCanTab = false;
    /// <summary>
    /// Pauses. ShowOnTabText alone only shows the prompt.
    /// </summary>
    public void OnTabPoint()
    {
        ShowOnTabText();

        TimeManager.Instance.OnTutorialPause();
    }


    public void ShowOnTabText()
    {
        isCanTab = true;

        m_totorialBox.SetStep(TutorialBox.TutorialType.Tab, 100);   
    }

	public void OnTab()
	{
	    // Only acts once per shown Tab prompt.
	    if (!isCanTab)
	        return;

	    isCanTab = false;
	    TimeManager.Instance.OnTutorialResume();

        m_totorialBox.OnEndShow();
	}


    public void OnEndCage()
    {
        // The coroutine waits 0.75 s of scaled time, then activates the box on the Start step.
        StartCoroutine(ShowTutorialStart());
    }

    IEnumerator ShowTutorialStart()
    {
        yield return new WaitForSeconds(0.75f);

        m_totorialBox.gameObject.SetActive(true);
        m_totorialBox.SetStep(TutorialBox.TutorialType.Start, 3);
    }

    public void OnEndTutorial()
    {
        m_isEndTutorial = true;
    }
}
