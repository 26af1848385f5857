using UnityEngine;

public class ResultCoinLabel : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Shows base coins plus base times bonus; if the bonus is a percent like 20, the extra is
        // twenty times the base.
        GetComponent<UILabel>().text = ApplicationManager.Instance.m_playerInfoEx.m_takeCoin + 
                                       " + " +
                                       (ApplicationManager.Instance.m_playerInfoEx.m_takeCoin * ApplicationManager.Instance.m_playerInfoEx.m_coinBonus);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
