using UnityEngine;

public class ResultExpLabel : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Shows base experience plus base times bonus; a percent-style bonus would overstate the
        // extra.
        GetComponent<UILabel>().text = ApplicationManager.Instance.m_playerInfoEx.m_takeExperiance +
                                       " + " +
                                       (ApplicationManager.Instance.m_playerInfoEx.m_takeExperiance * ApplicationManager.Instance.m_playerInfoEx.m_expBonus);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
