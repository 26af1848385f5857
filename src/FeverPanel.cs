/*
 * Switches the HUD between stage mode and fever mode by map type. On stage or tutorial maps it
 * shows the stage group and turns each fever letter on or off to match the player's flag list. On
 * mini maps it shows the fever sprite, filled by current fever time over maximum fever time.
 */
using UnityEngine;

public class FeverPanel : MonoBehaviour 
{
	public GameObject[] m_feverFont;
	public GameObject m_stage;
	public UISprite m_fever;

	void Start () 
	{
	
	}

	void Update () 
	{
		if(Player.Instance.m_playerCharacter != null)
		{
			// Stage RunningMode
			if(MapManager.Instance.m_currantMapType == MapManager.MapType.Stage || MapManager.Instance.m_currantMapType == MapManager.MapType.Tutorial)
			{
				m_stage.SetActive(true);
				m_fever.gameObject.SetActive(false);

				for(int i =0; i < m_feverFont.Length;i++)
				{
					if(Player.Instance.m_playerCharacter.m_FeverFontList[i])
					{
						m_feverFont[i].SetActive(true);
					}
					else
					{
						m_feverFont[i].SetActive(false);
					}
				}
			}
			// Fever RunningMode
			else if(MapManager.Instance.m_currantMapType == MapManager.MapType.Mini)
			{
				m_stage.SetActive(false);
				m_fever.gameObject.SetActive(true);

				float maxFever = Player.Instance.m_feverMove.m_maxFeverTime;
				float currentFever = Player.Instance.m_feverMove.m_feverTime;

				// A negative fever time leaves the last fill in place.
				if(currentFever >= 0)
				{
					m_fever.fillAmount = currentFever/maxFever;
				}
			}		
		}
	}
}
