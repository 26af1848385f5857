/*
 * Plays the sprite animations of a chosen character and pet, taking the atlas for each from the
 * CharacterDialog or PetDialog singleton.
 */
using UnityEngine;

public class FriendCharacterAnimation : MonoBehaviour {
	public PlayerCharacter m_playerCharacter;
	public MNGUISpriteAnimation m_characterAnimation;

	public PetCharacter m_pet;
	public MNGUISpriteAnimation m_petAnimation;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetCharacter(PlayerCharacter character)
	{
		if( character == null ) return;
		// Null, or the character already shown, returns early and leaves the running animation
		// untouched.
		if( m_playerCharacter == character )	return;

		m_playerCharacter = character;
		ResetCharacter ();
	}

	public void SetPet(PetCharacter character)
	{
		if( character == null ) return;
		// The pet takes the same early exit.
		if( m_pet == character )	return;

		m_pet = character;
		ResetPet ();
	}

	void ResetCharacter()
	{
		m_characterAnimation.SetAnimationData (m_playerCharacter.m_aniData, CharacterDialog.Instance.GetAtlas(m_playerCharacter));
		// Animation data and atlas are set before StartAni.
		m_characterAnimation.StartAni ();
	}

	void ResetPet()
	{
		m_petAnimation.SetAnimationData (m_pet.m_aniData, PetDialog.Instance.GetAtlas(m_pet));
		m_petAnimation.StartAni ();
	}
}
