/// <summary>
/// One revive that a pet grants: GameManager.OnDead uses the first one that IsReviver allows and then
/// drops it. It can be bound to one background (Pet11's forest revive with Ch6).
/// </summary>
public class Reviver
{
	float m_healPercent;
	// Every caller passes 0; kept as a flat stamina bonus on top of the percentage.
	int m_addStamina;
	BackgroundManager.BackgroundName m_background;

	public Reviver(float healPercent, int x, BackgroundManager.BackgroundName background = BackgroundManager.BackgroundName.NONE)
	{
		m_healPercent = healPercent;
		m_addStamina = x;
		m_background = background;
	}

	/// <summary>
	/// True when the revive is not bound to a background, or the run is in its background now.
	/// </summary>
	public bool IsReviver()
	{
		if (m_background == BackgroundManager.BackgroundName.NONE)
		{
			return true;
		}
		return BackgroundManager.Instance.m_currentBackgroundName == m_background;
	}

	/// <summary>
	/// The stamina PlayerCharacter.OnHeal sets: healPercent of the character's max, e.g. 0.3 of 130
	/// gives 39.
	/// </summary>
	public float GetHealStamina(PlayerCharacter character)
	{
		return character.m_maxStamina * m_healPercent + m_addStamina;
	}
}
