/*
 * Passes the game score to this object's PointLabel only when it changes, with the label text
 * starting at 0.
 */
using UnityEngine;

public class ScoreLabel : MonoBehaviour 
{
	long m_takeScore;

	void Start () 
	{
		m_takeScore = 0;
		GetComponent<UILabel>().text = m_takeScore.ToString();
	}

	void Update () 
	{
		long chakraCount = GameManager.Instance.m_gameScore.m_value;
		if(m_takeScore != chakraCount)
		{
			m_takeScore = chakraCount;
			GetComponent<PointLabel>().OnChangeValue(m_takeScore);
		}
	}
}
