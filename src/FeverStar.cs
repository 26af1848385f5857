/*
 * Drives a spinning, pulsing star in the fever backdrop. It scrolls left, relative to the main
 * camera, at 0.2 of the player's horizontal speed. After passing x = -90 it respawns on the right
 * with a new random spin speed and scale.
 */
using UnityEngine;

public class FeverStar : MonoBehaviour {

	private tk2dAnimatedSprite m_sprite = null;
	private float m_angle = 0;
	private float m_angleSpeed = 0;
	private Vector3 m_baseScale;
	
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
		m_angleSpeed = Random.Range(50, 100);
		transform.eulerAngles = new Vector3(0,0,m_angle);
		m_baseScale = transform.localScale;
		// On enable the pulse band is ±50% of the scale the object already has. RePosition narrows
		// it to ±20%.
		m_maxScale = m_baseScale * 1.5f;
		m_minScale = m_baseScale * 0.5f;
		
		m_targetScale = Random.Range(0.5f,1.5f) * m_baseScale;
	}
	// Update is called once per frame
	void Update () 
	{
		OnScaleAni();
		
		m_angle += m_angleSpeed * Time.deltaTime;
		transform.eulerAngles = new Vector3(0,0,m_angle);
		
		Vector3 move = new Vector3( -Player.Instance.GetMoveSpeedX() * Time.deltaTime * 0.2f, 0.0f, 0.0f );
		// The move is expressed in the main camera's space rather than in the star's own rotating
		// frame, so the spin doesn't bend its path.
		transform.Translate( move ,  Camera.main.transform);
		
		if( transform.position.x < -90.0f )
		{
			RePosition();
		}
	}
	void RePosition(){
		m_angleSpeed = Random.Range(50, 100);
		transform.position = new Vector3(1000, 100 + Random.Range(0,280), 50);
		float temp = Random.Range(0.5f,1f);
		// The new uniform scale ranges from 0.5 to 1, with z kept at 1.
		transform.localScale = new Vector3(temp,temp,1);
		m_baseScale = transform.localScale;
		m_maxScale = m_baseScale * 1.2f;
		m_minScale = m_baseScale * 0.8f;
	
		m_targetScale = Random.Range(0.8f,1.2f) * m_baseScale;
	}
	
	void OnScaleAni(){
		float dis = m_targetScale.x - m_baseScale.x;
		// This runs at half the bubble's rate. For example, with base 0.5 and target 0.6, the
		// scale grows 0.1 per second until it reaches max 0.6.
		float speed = dis * Time.deltaTime * 1f;
		transform.localScale += speed * new Vector3 (1, 1 , 0);
		if(transform.localScale.x >= m_maxScale.x){
			m_targetScale = m_minScale;
		}
		else if(transform.localScale.x <= m_minScale.x){
			m_targetScale = m_maxScale;
		}
	}
}
