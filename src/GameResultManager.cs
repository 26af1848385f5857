/*
 * Drives the post-game result screens as a queue of panels. On enable it records the level, weekly
 * rank and weekly best from before the game, then sends the run's result. The callback queues the
 * result panel, then the level-up panel if the level rose, then the ranking panel if the rank
 * improved. Each panel's OK button calls OnEndCurrentPanel, which swaps in the next panel; once
 * the queue is empty it changes to the lobby.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameResultManager : ButtonClickHandler {

    private static GameResultManager m_instance = null;
    public static GameResultManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    public GameObject m_gameResultPanel;
    public GameObject m_gameRankingPanel;
    public GameObject m_gameLevelUpPanel;

    /// <summary>
    /// Holds the panels still to be shown; the panel on screen has already been removed from it.
    /// </summary>
    private LinkedList<GameObject> m_panelLinkedList = new LinkedList<GameObject>();

    private GameObject m_currentPanel = null;

    public Type m_currentType = Type.RESULT;

	public int m_beforeLevel { get; set; }
	public int m_beforeRanking { get; set; }
	public int m_beforeBestScore { get; set; }

    public enum Type
    {
        RESULT,
        RANKING,
        LEVELUP,
    }

    /// <summary>
    /// The static instance is set when Unity constructs the component, so the last one created
    /// becomes Instance.
    /// </summary>
    public GameResultManager()
    {
        m_instance = this;
    }

    void Awake()
    {
    }

    void OnEnable()
    {
		// These must be read before SendResult, because the reply updates the same player info
		// that the callback compares against.
		m_beforeLevel = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_level;
        m_beforeRanking = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_weeklyRank;
        m_beforeBestScore = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_weekGamePoint;
        
        m_gameRankingPanel.GetComponent<GameRanking>().SetBeforeRank(m_beforeRanking);

        ApplicationManager.Instance.m_playerInfoEx.SendResult(RequestDelegate);
    }

    void RequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        m_panelLinkedList.Clear();
        m_panelLinkedList.AddFirst(m_gameResultPanel);

		if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_level > m_beforeLevel)
		{
			m_panelLinkedList.AddLast(m_gameLevelUpPanel);
		}

        // A smaller rank number is a better place, so 12 becoming 9 queues the ranking panel.
        // Level 4 becoming 5 together with that rank change gives the order result, level-up,
        // ranking.
        if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_weeklyRank < m_beforeRanking)
        {
            m_panelLinkedList.AddLast(m_gameRankingPanel);
        }

        // On the first call nothing is on screen yet, so this simply shows the result panel.
        OnEndCurrentPanel();
    }

    public void OnEndCurrentPanel()
    {
        SoundManager.Instance.PlaySound("game_result_button");
        if(m_panelLinkedList.Count > 0)
        {
            if (m_currentPanel != null)
            {
                m_currentPanel.SetActive(false);
            }
            
            m_currentPanel = m_panelLinkedList.First.Value;

            m_panelLinkedList.RemoveFirst();

            m_currentPanel.SetActive(true);
        }
        else
        {
            // Returns early while a scene change is already under way, so repeated OK taps do not
            // start a second change.
            if (ApplicationManager.Instance.IsChangeScene() == true)
            {
                return;
            }

            ApplicationManager.Instance.ChangeScene(ApplicationManager.SceneType.Lobby, null);
        }
    }



	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
