/*
 * Shows the player's present points within the current block of 1000: 2350 points fill the bar to
 * 0.35.
 */
using UnityEngine;

public class FriendPointProgressBar : MonoBehaviour {

	public ProgressBar m_progressBar;
	public PointLabel m_persentLabel;

	// Use this for initialization
	void OnEnable () {
		float nowValue = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_presentPoint % 1000;
		float value = nowValue * 0.001f;
		m_persentLabel.OnChangeValue((int)(value * 1000));
		m_progressBar.SetValue(value);
	}
}
