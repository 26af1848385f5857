using UnityEngine;

public class LobbyTop : ButtonClickHandler {
	public GameObject m_expProgressBar;		//경험치바 오브젝트

	public GameObject m_coinButton;			//코인 상점
	public GameObject m_cashButton;			//보석 상점
	public GameObject m_heartButton;		//하트 상점
	// Use this for initialization
	public LobbyTop () {

	}

	void Awake()
	{
		// Registered in Awake so the buttons respond before any Start runs.
		RegisterButtonClickFuntion(m_coinButton,OnClickCoinButton);
		RegisterButtonClickFuntion(m_cashButton,OnClickCashButton);
		RegisterButtonClickFuntion(m_heartButton,OnClickHeartButton);
	}
	
	void OnEnable()
	{

	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnClickCoinButton()
	{
		PanelManager.Instance.ChangeCoinShopPanel();
	}

	void OnClickCashButton()
	{
		PanelManager.Instance.ChangeSapphireShopPanel();
	}
	void OnClickHeartButton()
	{
		PanelManager.Instance.ChangeHeartShopPanel();
	}
}
