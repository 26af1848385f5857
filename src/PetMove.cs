/*
 * Moves a pet's GameObject each frame in the GamePlay and TileEditor scenes and ticks its
 * character's cooldown skills. It picks one behaviour per frame, in priority order: fly to drop
 * queued items, hunt hurdles while the break timer runs, or ease toward the player's pet offset or
 * the pet ahead in a chain. Separately, coroutines named after MoveType play idle motions, and
 * each one starts the next when it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetMove : MonoBehaviour {
	
	public enum MoveType
	{
		UpDown,
		LeftRight,
		Turn,
		None,
	}
	
	public enum FlipType
	{
		Left,
		Right
	}
	
	private BoxCollider m_collider;
	private tk2dAnimatedSprite m_sprite;
	private Vector3 m_basePosition;
	private FlipType m_flip = FlipType.Right;
	private MoveType m_moveType = MoveType.None;
	private List<MoveType> m_moveTypeList = new List<MoveType>();
	private PetMove m_fallowTarget;
	
	private float m_brokenhurdleSkillTime;
	private MHurdle m_brokenHurdleTarget;
	private float m_brokenPositionX = 427;
	
	private List<PetMakeItem> m_makeItemList = new List<PetMakeItem>();
	
	/// <summary>
	/// The field is static, so every PetMove adds its frame time to one shared timer. Only the
	/// instance whose update crosses 0.1 seconds spawns that particle.
	/// </summary>
	private static float moveParticleElpasedTime = 0;
	
	void Awake()
	{
		m_collider = GetComponent<BoxCollider>();
		m_sprite = GetComponent<tk2dAnimatedSprite>();
		
		m_basePosition = transform.position;
		
		// Idle motions are drawn from this list. With only None added, PlayNextMoveType keeps
		// repeating the one-second None wait.
		m_moveTypeList.Add(MoveType.None);
	}
	
	void Start()
	{
		
	}
	
	void GameUpdate()
	{
		if(!GameManager.Instance.m_relyDialog.activeInHierarchy)
		{
			// Skill cooldowns stop advancing while m_relyDialog is active in the hierarchy.
			GetComponent<Pet>().m_petCharacter.CheckCoolSkill(Time.deltaTime);
		}
		
		// 먹기
		if(m_makeItemList.Count > 0)
		{
			if(m_sprite.CurrentClip.name != "action" && m_sprite.GetClipByName("action") != null)
			{
				m_sprite.Play("action");
			}			
			m_basePosition = m_makeItemList[0].m_position;
			// When the collider touches a 10-unit box around the first queued position, every
			// queued item spawns at the pet's own position, each with a sound, and the queue
			// empties.
			if(((Collider)GetComponent<BoxCollider>()).bounds.Intersects(new Bounds(m_basePosition, new Vector3(10f, 10f, 10f))))
			{
				foreach(PetMakeItem info in m_makeItemList)
				{
					SoundManager.Instance.PlaySound("pet_make_food");
					ObjectManager.Instance.GetGameObject(Tile.Type.Eat, info.m_animationName, info.m_itemClipName, transform.position);
				}
				m_makeItemList.Clear();
				
				m_sprite.Play("ready");
			}
			
			Vector3 moveVec = m_basePosition - transform.position;
			// The pet moves at most 500 units per second, so a point 250 units away takes about
			// half a second to reach.
			transform.position = Vector3.MoveTowards(this.transform.position, m_basePosition, 500f * Time.deltaTime);
			
			return;
		}
		else if(m_brokenhurdleSkillTime > 0f)
		{
			m_brokenhurdleSkillTime -= Time.deltaTime;
			
			if(m_brokenhurdleSkillTime > 0f)
			{
				if(m_sprite.CurrentClip.name != "action" && m_sprite.GetClipByName("action") != null)
				{
					m_sprite.Play("action");
				}
			}
			else if(m_sprite.CurrentClip.name != "ready" && m_sprite.GetClipByName("ready") != null)
			{
				m_sprite.Play("ready");
			}
			
			if(m_brokenHurdleTarget != null)
			{
				// A target that has gone inactive or left the None state is dropped, and the
				// search starts again on the next frame.
				if(!m_brokenHurdleTarget.gameObject.activeInHierarchy)
				{
					m_brokenHurdleTarget = null;
					return;
				}
				
				if(m_brokenHurdleTarget.GetComponent<Tile>().m_state != Tile.State.None)
				{
					m_brokenHurdleTarget = null;
					return;
				}
				
				m_basePosition = m_brokenHurdleTarget.GetCenter();
				if(((Collider)GetComponent<BoxCollider>()).bounds.Intersects(((Collider)m_brokenHurdleTarget.GetComponent<BoxCollider>()).bounds))
				{
					m_brokenHurdleTarget.OnBroken();
					m_brokenHurdleTarget = null;
				}
			}
			else
			{
				// The `as` cast yields null when the found tile is not an MHurdle, so the search
				// repeats on the next frame.
				m_brokenHurdleTarget = FindTileObject(Tile.Type.Hurdle) as MHurdle;
			}
			
			// The resting point is the player's pet offset, with x replaced by m_brokenPositionX.
			m_basePosition = Player.Instance.transform.position + GameManager.Instance.m_player.m_playerCharacter.m_petPosition;
			m_basePosition.x = m_brokenPositionX;
			if(m_brokenHurdleTarget == null)
			{
				Vector3 moveVec = m_basePosition - this.transform.position;
				// Without a target, the pet closes 10 percent of the gap each frame, so from 50
				// units away it moves 5.
				this.transform.Translate(moveVec * 0.1f);
			}
			else
			{
				if(transform.position.y != m_brokenHurdleTarget.GetComponent<Tile>().GetCenter().y)
				{
					// With a target, the pet snaps to the hurdle's center height at the fixed x,
					// so any overlap with the hurdle happens at that x.
					transform.position = new Vector3(m_brokenPositionX, m_brokenHurdleTarget.GetComponent<Tile>().GetCenter().y, m_basePosition.z);
				}
			}
			
			return;
		}
		
		// The pet closes 20 percent of the remaining gap each frame, so a 100-unit gap becomes 80
		// and then 64. The pace depends on frame rate.
		if(m_fallowTarget == null)
		{			
			m_basePosition = Player.Instance.transform.position + GameManager.Instance.m_player.m_playerCharacter.m_petPosition;
			
			Vector3 moveVec = m_basePosition - this.transform.position;
			this.transform.Translate(moveVec * 0.2f);
		}
		else
		{
			m_basePosition = m_fallowTarget.GetFallowPosition();
			
			Vector3 moveVec = m_basePosition - this.transform.position;
			this.transform.Translate(moveVec * 0.2f);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// GameUpdate runs only in these two scenes, while the particle timer below runs in every
		// scene.
		switch(Application.loadedLevelName)
		{
		case "GamePlay":
			GameUpdate();
			break;
		case "TileEditor":
			GameUpdate();
			break;
		}
		
		moveParticleElpasedTime += Time.deltaTime;
		if(moveParticleElpasedTime >= 0.1f)
		{
			moveParticleElpasedTime = 0;
			Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			pos = pos + m_collider.center;
			ObjectManager.Instance.MakePetMoveParticle(pos);
		}
	}
	
	void OnEnable()
	{
		this.transform.localEulerAngles = Vector3.zero;
		// Re-enabling snaps the pet to its last base position, upright and facing right, and
		// restarts the idle chain that OnDisable stopped.
		this.transform.position = m_basePosition;
		if(m_flip != FlipType.Right)
		{
			FlipX();
		}
		
		PlayNextMoveType(MoveType.None);
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	private void OnStartMove(MoveType type)
	{
		// Starts the coroutine by name, so each MoveType name must match an IEnumerator method in
		// this class.
		StartCoroutine(type.ToString());
	}
	void OnEndMove(MoveType type)
	{
		PlayNextMoveType(type);
	}
	
	public Vector3 GetFallowPosition()
	{
		float backX = 40f;
		// Spacing shrinks as the chain grows: 50 units for up to 3 pets, 40 for 4, 35 for 5 and 30
		// for more.
		if(GameManager.Instance.m_PetLinkedList.Count <= 3)
		{
			backX = 50f;
		}
		else if(GameManager.Instance.m_PetLinkedList.Count == 4)
		{
			backX = 40f;
		}
		else if(GameManager.Instance.m_PetLinkedList.Count == 5)
		{
			backX = 35f;
		}
		else
		{
			backX = 30f;
		}
		return transform.position + new Vector3(-backX, 0f, 0f);
	}
	
	public void SetFallowTarget(PetMove petMove)
	{
		m_fallowTarget = petMove;
	}
	
	void PlayNextMoveType(MoveType type)
	{
		MoveType moveType;
		if(m_moveTypeList.Count == 1)
		{
			moveType = m_moveTypeList[0];
			OnStartMove(moveType);
		}
		else
		{
			// When there are several types, a draw equal to the motion that just ended is redrawn
			// recursively, so the same motion never plays twice in a row.
			moveType = m_moveTypeList[Random.Range(0, m_moveTypeList.Count)];
			if(moveType == type)
			{
				PlayNextMoveType(type);
			}
			else
			{
				OnStartMove(moveType);
			}
		}
	}
	
	IEnumerator None()
	{
		yield return new WaitForSeconds(1f);
		OnEndMove(MoveType.None);
	}
	
	IEnumerator UpDown()
	{
		float positionY = 0f;
		// The pet starts 10 units below rest and is pulled back toward it at 100 units per second
		// squared. Each reversal of speed counts as one bounce, and the motion ends after four.
		float movePositionY = -10f;
		float moveSpeed = 0f;
		float moveAccelation = 100f;
		int bounceCount = 4;
		do
		{	
			float moveDistance = moveSpeed * Time.deltaTime;
			movePositionY +=  moveDistance;
			this.transform.Translate(0f, moveDistance, 0f);
			
			float beforeMoveSpeed = moveSpeed;
			if(movePositionY > positionY)
			{
				moveSpeed -= moveAccelation * Time.deltaTime;
			}
			else if(movePositionY < positionY)
			{
				moveSpeed += moveAccelation * Time.deltaTime;
			}
			
			if(beforeMoveSpeed * moveSpeed < 0f)
			{
				--bounceCount;
			}
			
			yield return null;
		}while(bounceCount > 0);
		
		OnEndMove(MoveType.UpDown);
	}
	
	IEnumerator LeftRight()
	{
		float positionX = 0f;
		// Uses the same spring as UpDown but on the x axis, flipping the sprite at each reversal.
		// Afterwards the pet is turned back to face right.
		float movePositionX = -10f;
		float moveSpeed = 0f;
		float moveAccelation = 100f;
		int bounceCount = 4;
		do
		{	
			float moveDistance = moveSpeed * Time.deltaTime;
			movePositionX +=  moveDistance;
			this.transform.Translate(moveSpeed * Time.deltaTime, 0f, 0f);
			
			float beforeMoveSpeed = moveSpeed;
			if(movePositionX > positionX)
			{
				moveSpeed -= moveAccelation * Time.deltaTime;
			}
			else if(movePositionX < positionX)
			{
				moveSpeed += moveAccelation * Time.deltaTime;
			}
			
			if(beforeMoveSpeed * moveSpeed < 0f)
			{
				--bounceCount;
				FlipX();
			}
			
			yield return null;
		}while(bounceCount > 0);
		
		if(m_flip != FlipType.Right)
		{
			FlipX();
		}
		OnEndMove(MoveType.LeftRight);
	}
	
	void FlipX()
	{
		if(m_flip == FlipType.Right)
		{
			m_flip = FlipType.Left;
		}
		else
		{
			m_flip = FlipType.Right;
		}
		m_sprite.FlipX();
	}
	
	IEnumerator Turn()
	{
		float m_angleSpeed = 1800f;
		float angle = 0f;
		int turnCount = 1;
		do
		{
			float moveAngle = m_angleSpeed * Time.deltaTime;
			angle += moveAngle;
			this.transform.localEulerAngles += new Vector3(0f, 0f, moveAngle);
			if(angle > 360f)
			{
				angle -= 360f;
				--turnCount;
			}
			
			yield return null;
		}while(turnCount > 0);
		// Tops the rotation up to 720 degrees in total, so the pet ends at its starting angle. For
		// example, an overshoot to 365 leaves angle at 5, and 355 more is added.
		this.transform.localEulerAngles += new Vector3(0f, 0f, 360f - angle);
		
		OnEndMove(MoveType.Turn);
	}
	
	public void SetMakeItemTarget(Vector3 pos, string animationName, string itemClipName)
	{
		m_makeItemList.Add(new PetMakeItem(pos, animationName, itemClipName));
	}
	
	public void SetBrokenHurdle(float time)
	{
		m_brokenhurdleSkillTime = time;
	}
	
	Tile FindTileObject(Tile.Type type)
	{
		if(!ObjectManager.Instance.m_activeGameObjectDictionary.ContainsKey(type))
		{
			return null;
		}
		LinkedList<GameObject> gameObjectLinkedList = ObjectManager.Instance.m_activeGameObjectDictionary[type];
		
		List<GameObject> gameObjectList = new List<GameObject>();
		
		foreach(GameObject gameObject in gameObjectLinkedList)
		{
			if(!gameObject.activeInHierarchy)
			{
				continue;
			}
			
			if(gameObject.GetComponent<Tile>().m_state != Tile.State.None)
			{
				continue;
			}
			
			// Returns the first tile in list order that is active, in the None state and not
			// behind the pet. That is not necessarily the nearest one.
			if(gameObject.transform.position.x < transform.position.x)
			{
				continue;
			}
			
			return gameObject.GetComponent<Tile>();
		}
		
		return null;
	}
}
