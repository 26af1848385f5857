/*
 * Shows the cash, coin and point amounts as text on their three labels.
 */
using UnityEngine;

public class EventObject : MonoBehaviour
{
	public UILabel m_cashLabel;
	public UILabel m_coinLabel;
	public UILabel m_pointLabel;

	public void SetEventObject(int cash, int coin, int point)
	{
		m_cashLabel.text = string.Empty+cash;
		m_coinLabel.text = string.Empty+coin;
		m_pointLabel.text = string.Empty+point;
	}
}
