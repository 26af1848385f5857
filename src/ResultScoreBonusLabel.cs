/*
 * Shows the result score bonus value followed by a percent sign.
 */
using UnityEngine;

public class ResultScoreBonusLabel : MonoBehaviour
{
	void Start ()
    {	
        GetComponent<UILabel>().text = ApplicationManager.Instance.m_playerInfoEx.m_scoreBonus + "%";
	}

    void Update()
    {	
	}
}
