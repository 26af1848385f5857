/*
 * Shows a shield at the player's shield position and remembers which skill, pet or player, granted
 * it; when broken, it restarts that skill's cooldown, hides itself once neither skill remains, and
 * calls Player.OnAvoid.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

	CoolTimeBaseSkill m_playerSkill;
	CoolTimeBaseSkill m_petSkill;

	public void AddShield()
	{
		SoundManager.Instance.PlaySound("shield_make");

		gameObject.SetActive(true);

		transform.localPosition = Player.Instance.m_playerCharacter.m_shieldPosition;
	}

	public void AddShield(PlayerCharacter playerCharacter, CoolTimeBaseSkill coolTimeBaseSkill)
	{
		m_playerSkill = coolTimeBaseSkill;

		AddShield();
	}

	public void AddShield(PetCharacter petCharacter, CoolTimeBaseSkill coolTimeBaseSkill)
	{
        m_petSkill = coolTimeBaseSkill;

		AddShield();
	}

	public void OnBreakShield()
	{
		SoundManager.Instance.PlaySound("shield_broken");

		// The pet skill is consumed first, so a shield granted by both survives the first break.
		if (m_petSkill != null)
		{
			m_petSkill.StartCoolTime();
			m_petSkill = null;
		}
		else if (m_playerSkill != null)
		{
			m_playerSkill.StartCoolTime();
			m_playerSkill = null;
		}

		if (m_petSkill == null && m_playerSkill == null)
		{
			gameObject.SetActive(false);
		}

		Player.Instance.OnAvoid(0f);
	}
}
