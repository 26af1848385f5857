/*
 * Shows the taken score and, after a plus sign, that score multiplied by the score bonus.
 */
using UnityEngine;

public class ResultScoreLabel : MonoBehaviour
{
	void Start ()
    {
        GetComponent<UILabel>().text = ApplicationManager.Instance.m_playerInfoEx.m_takeScore + " + " + (ApplicationManager.Instance.m_playerInfoEx.m_takeScore * ApplicationManager.Instance.m_playerInfoEx.m_scoreBonus);
	}

    void Update()
    {
    }
}
