/*
 * Drives a drifting background bubble for the fever screen. Each time it is enabled it picks a
 * random clip, size level and depth. Every frame it bobs up and down, pulses its scale, and
 * scrolls left at 0.4 of the player's horizontal speed. Once it passes x = -90 it respawns off the
 * right edge with a new size.
 */
using UnityEngine;

public class FeverBubble : MonoBehaviour {


	private tk2dAnimatedSprite m_sprite = null;
	private Vector3 m_baseScale;
	public System.Collections.Generic.List<Vector3> m_sizeLevel;
	
	
	private float movePositionY = 30f;
	private float positionY = 0f;
	private float moveSpeed = 0f;
	private float moveAccelation = 300f;
	
	private Vector3 m_maxScale;
	private Vector3 m_minScale;
	
	private Vector3 m_targetScale;
	
	
	void Awake () 
	{
		m_sprite = GetComponent<tk2dAnimatedSprite>();
	}
	
	// Use this for initialization
	void Start () 
	{
	}

	void OnEnable(){
		// The integer Random.Range excludes its upper bound, so only clips "bubble0" to "bubble6"
		// are picked.
		m_sprite.Play("bubble" + Random.Range(0 , 7));
		moveAccelation = Random.Range(100,300);
		int level = Random.Range(0, m_sizeLevel.Count);
		ReSize(level);
		RePosition(level);
	}
	
	void ReSize(int level){
		m_baseScale = m_sizeLevel[level];
		transform.localScale = m_baseScale;
		m_maxScale = m_baseScale * 1.05f;
		m_minScale = m_baseScale * 0.95f;

		// The pulse stays within ±5% of the base scale and starts toward a random point inside
		// that band.
		m_targetScale = Random.Range(0.95f, 1.05f) * m_baseScale;
	}
	void RePosition(int level){
		Vector3 pos = transform.position;
		// Each size level gets its own depth, so level 2 gives z = 27.
		pos.z = 25 + level;
		transform.position = pos;		
	}
	// Update is called once per frame
	void Update () 
	{
		OnUpDown();
		OnScaleAni();
		
		Vector3 move = new Vector3( -Player.Instance.GetMoveSpeedX() * Time.deltaTime * 0.4f, 0.0f, 0.0f );
		transform.Translate( move );
		
		if( transform.position.x < -90.0f )
		{
			RePosition();
		}
	}
	void RePosition(){
		// Respawns at x 1000 with y from 100 to 379, then rolls a new size and depth.
		transform.position = new Vector3(1000, 100 + Random.Range(0,280), 25);
		int level = Random.Range(0, m_sizeLevel.Count);
		ReSize(level);
		RePosition(level);
	}
	
	/// <summary>
	/// Works like a spring toward positionY 0. Because movePositionY starts at 30, the first frame
	/// accelerates downward and the bubble keeps oscillating around its rest height.
	/// </summary>
	void OnUpDown(){
		float dis = moveSpeed * Time.deltaTime;
		movePositionY += dis;
		transform.Translate(0, dis , 0);
		float temp = moveSpeed;
		if(movePositionY > positionY){
			moveSpeed -= moveAccelation * Time.deltaTime;
		}
		else if(movePositionY < positionY){
			moveSpeed += moveAccelation * Time.deltaTime;
		}
	}
	
	
	void OnScaleAni(){
		// The step comes from the target's offset from base. For example, with base 1 and target
		// 1.05, the scale grows by 0.1 per second until it reaches the max and the target flips to
		// min.
		float dis = m_targetScale.x - m_baseScale.x;
		float speed = dis * Time.deltaTime * 2f;
		transform.localScale += speed * new Vector3 (1, 1 , 0);
		if(transform.localScale.x >= m_maxScale.x){
			m_targetScale = m_minScale;
		}
		else if(transform.localScale.x <= m_minScale.x){
			m_targetScale = m_maxScale;
		}
	}
}
