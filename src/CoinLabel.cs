/*
 * Copies the game's coin value into the label, rewriting the text only when the value changes.
 */
using UnityEngine;

public class CoinLabel : MonoBehaviour 
{
	long m_takeCoin;

	void Start () 
	{
		m_takeCoin = 0;
		GetComponent<UILabel>().text = m_takeCoin.ToString();
	}

	void Update () 
	{
		long coin = GameManager.Instance.m_gameCoin.m_value;
		if(m_takeCoin != coin)
		{
			m_takeCoin = coin;
			GetComponent<UILabel>().text = m_takeCoin.ToString();
		}
	}
}
