using UnityEngine;

/// <summary>
/// Shows the player's level as "Lv. N", read at start and again on OnLevelUp.
/// </summary>
public class LevelLabel : MonoBehaviour {

    internal int m_level = 0;


	// Use this for initialization
	void Start () {
        GetComponent<UILabel>().text = "Lv. " + ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_level;
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void OnLevelUp()
    {
        GetComponent<UILabel>().text = "Lv. " + ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_level;
    }
}
