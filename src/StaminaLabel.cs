/*
 * Writes the player's stamina, truncated, over maximum stamina every frame, for example 42/100.
 */
using UnityEngine;

public class StaminaLabel : MonoBehaviour 
{
	public StaminaLabel()
	{
	}

	void Start () 
	{
	}

	void Update () 
	{
		GetComponent<UILabel>().text = (int)Player.Instance.m_playerCharacter.m_stamina + "/" + Player.Instance.m_playerCharacter.m_maxStamina;
	}
}
