using UnityEngine;

public class ResultCoinBonusLabel : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Shows the raw coin bonus with a percent sign; no scaling is applied.
        GetComponent<UILabel>().text = ApplicationManager.Instance.m_playerInfoEx.m_coinBonus + "%";
	}
	
	// Update is called once per frame
	void Update () {
	}
}
