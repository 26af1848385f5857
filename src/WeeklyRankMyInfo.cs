using UnityEngine;


public class WeeklyRankMyInfo : MonoBehaviour {
	public UILabel m_rankTop;	//상위 등수
	public UISprite m_medal;	//메달
	public UILabel m_rankBottom;	//하위 등수
	public UILabel m_nameLabel;		
	public UILabel m_scoreLabel;
	public UILabel m_takeCount;		//보상 개수
	public UILabel m_winUserCount;	//전체 경쟁자 수
	public DownloadImg m_faceImage;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetMyInfo(int rank,int winUserCount,int takeCount)
	{
		//하위 등수 설정
		m_rankBottom.text = string.Format(LocalizationManager.Instance.GetText("{0}위") , rank);
		//상위 등수 설정
		m_rankTop.text = string.Format("{0}" , rank);

		//메달 이미지 설정
		switch(rank)
		{
		case 1:
			m_medal.spriteName = "main_gold_medal";
			break;
		case 2:
			m_medal.spriteName = "main_silver_medal";
			break;
		case 3:
			m_medal.spriteName = "main_copper_medal";
			break;
		default:
			// Ranks outside 1 to 3 hide the medal, and nothing here turns it back on.
			m_medal.gameObject.SetActive(false);
			break;
		}
		
		m_winUserCount.text = string.Format(LocalizationManager.Instance.GetText("{0}명") , winUserCount); 

		m_takeCount.text = string.Format(LocalizationManager.Instance.GetText("{0} 점") , takeCount);

		Server.PlayerInfo info = ApplicationManager.Instance.m_gameNetClient.m_playerInfo;

		m_nameLabel.text = info.m_nickname;
		
		// Plain number, unlike the grouped format in the rank boxes.
		m_scoreLabel.text = string.Format("{0}",info.m_lastWeekGamePoint);
		
		m_faceImage.SetUrl(info.m_pictureURL);

	}
}
