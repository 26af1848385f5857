/*
 * Keeps references to two radio toggles and a friend panel; its Unity callbacks do nothing.
 */
using UnityEngine;

public class FriendListRadioPanel : ButtonClickHandler
{
    public GameObject m_gamePointRadio;
    public GameObject m_popularityRadio;
    public GameObject m_friendPanel;
    
    void OnEnable()
    {
    }

	void Start () 
    {
	}
}
