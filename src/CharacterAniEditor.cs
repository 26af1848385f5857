/*
 * Spawns a preview character from a prefab and gives it the test character's animation library.
 * Each frame it maps input to that character's AniEditorMove commands: left click jumps, holding
 * the right button slides, D damages, F toggles fast and G toggles giant size.
 */
using UnityEngine;

public class CharacterAniEditor : MonoBehaviour {
	
	public GameObject CharacterAniEditorBasePrepab;
	public GameObject m_testCharacter;
	
	private GameObject m_player;
	
	void Awake()
	{
		m_player = (GameObject)Instantiate(CharacterAniEditorBasePrepab);
		m_player.GetComponent<tk2dAnimatedSprite>().anim = m_testCharacter.GetComponent<tk2dAnimatedSprite>().anim;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			m_player.GetComponent<AniEditorMove>().OnJump();
		}
		
		if(Input.GetMouseButtonDown(1))
		{
			m_player.GetComponent<AniEditorMove>().OnSlide();
		}
		
		if(Input.GetMouseButtonUp(1))
		{
			m_player.GetComponent<AniEditorMove>().OnUnSlide();
		}
		
		if(Input.GetKeyDown(KeyCode.D))
		{
			m_player.GetComponent<AniEditorMove>().OnDamage();
		}
		
		if(Input.GetKeyDown(KeyCode.F))
		{
			m_player.GetComponent<AniEditorMove>().OnFast();
		}
		
		if(Input.GetKeyDown(KeyCode.G))
		{
			m_player.GetComponent<AniEditorMove>().OnGiant();
		}
	}

}
