using UnityEngine;

public class ResultExpBonusLabel : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Shows the raw experience bonus with a percent sign; no scaling is applied.
        GetComponent<UILabel>().text = ApplicationManager.Instance.m_playerInfoEx.m_expBonus + "%";
	}
	
	// Update is called once per frame
	void Update () {
	}
}
