using UnityEngine;

public class LobbyTopHeart : MonoBehaviour {
	public GameObject m_heartCount;		//하트 카운터
	public GameObject m_heartTime;		//다음 하트까지 남은 시간

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// At five or more hearts the count is shown and the refill timer hidden; below five the
		// timer is shown instead.
		if(ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_heart >= 5)
		{
			m_heartCount.SetActive(true);
			m_heartTime.SetActive(false);
		}
		else
		{
			m_heartCount.SetActive(false);
			m_heartTime.SetActive(true);
		}
	}
}
