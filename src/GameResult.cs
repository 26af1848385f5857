/*
 * Fills the first panel of the result sequence with distance, experience, coins, level bonus and
 * total score from the finished run. Experience and coins are doubled on screen, with x2 markers,
 * while the matching server event is performable. The panel flags a new weekly record and unlocks
 * the boast button, and it splits the step missions between two side panels. OK advances
 * GameResultManager's panel queue; share replays the last recording.
 */
using UnityEngine;

public class GameResult : ButtonClickHandler {

    public PointLabel m_distance;
    public PointLabel m_exp;
    public PointLabel m_coin;
    public PointLabel m_levelBonus;
    public PointLabel m_totalScore;

    public GameObject m_newRecord;

    public ResultMissionPanel m_mission_left;
    public ResultMissionPanel m_mission_right;

    public GameObject m_okButton;
    public GameObject m_boastButton;
    public GameObject m_shareButton;

	public GameObject m_xpx2;
	public GameObject m_coinx2;

    void Awake()
    {
        RegisterButtonClickFuntion(m_okButton, new ButtonClickListener.OnClickFunction(GameResultManager.Instance.OnEndCurrentPanel));
        RegisterButtonClickFuntion(m_boastButton, new ButtonClickListener.OnClickFunction(OnClickBoastButton));
        RegisterButtonClickFuntion(m_shareButton, new ButtonClickListener.OnClickFunction(OnClickShareButton));

        // Starts hidden and is only shown by OnEnable when a new record is set.
        m_boastButton.SetActive(false);

        // The share button shows only when a recording is complete at Awake.
        m_shareButton.SetActive(EveryplayManager.Instance.isCompleteRecording());
    }

    void OnClickShareButton()
    {
        EveryplayManager.Instance.PlayLastRecording();
    }

    void OnClickBoastButton()
    {
        PanelManager.Instance.GetGameObjectInHierachy("SNSBoastDialog").GetComponent<SNSBoastDialog>().SetType(
            SNSBoastDialog.Type.Result,
            (int)ApplicationManager.Instance.m_playerInfoEx.m_takeScore
            );
        PanelManager.Instance.GetGameObjectInHierachy("SNSBoastDialog").SetActive(true);
    }

	void Start()
	{
	}

    void OnEnable()
    {
        GameResultManager.Instance.m_currentType = GameResultManager.Type.RESULT;

        SoundManager.Instance.PlaySound("game_result");

		m_distance.OnChangeValue(ApplicationManager.Instance.m_playerInfoEx.m_takeDistance);

        bool isExpTwice = ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(Server.EventData.Index.Experience);
        m_xpx2.SetActive(isExpTwice);        
        long takenExp = ApplicationManager.Instance.m_playerInfoEx.m_takeExperiance;
        if(isExpTwice){
            // The doubling is applied only to the displayed value; the run's stored experience is
            // left unchanged.
            takenExp *= 2;
        }

		m_exp.OnChangeValue(takenExp);

        bool isCoinTwice = ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(Server.EventData.Index.Coin);
        m_coinx2.SetActive(isCoinTwice);
        long takenCoin = ApplicationManager.Instance.m_playerInfoEx.m_takeCoin;
        if(isCoinTwice){
            takenCoin *= 2;
        }

		m_coin.OnChangeValue(takenCoin);

		// Analytics receives the undoubled coin count and a fixed 100 points, whatever the events
		// or the score.
		TalkingDataManager.Instance.OnEventGetCoin("GameResult", (int)ApplicationManager.Instance.m_playerInfoEx.m_takeCoin);
		TalkingDataManager.Instance.OnEventGetPoint("GameResult", 100);

        m_totalScore.OnChangeValue(ApplicationManager.Instance.m_playerInfoEx.m_takeScore);
        // The bonus is a fraction shown as a truncated percentage; 0.257 becomes 25.
        m_levelBonus.OnChangeValue((int)(ApplicationManager.Instance.m_gameNetClient.m_playerInfo.GetPointBonus() * 100.0));

        // 최고 기록인지?
        if (GameResultManager.Instance.m_beforeBestScore < ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_weekGamePoint)
        {
            m_newRecord.SetActive(true);
            m_boastButton.SetActive(true);
        }
        else
        {
            m_newRecord.SetActive(false);
        }

        // 미션
        System.Collections.Generic.List<Server.MissionInfo> leftList = new System.Collections.Generic.List<Server.MissionInfo>();
        System.Collections.Generic.List<Server.MissionInfo> rightList = new System.Collections.Generic.List<Server.MissionInfo>();

        // 짝수의 경우 왼쪽으로 - mission count 확인 후 result object 의 MissionPanel 에 설정
        int count = 0;
        // Even indices go to the left and odd ones to the right; count is the number of even
        // indices, which is the left list's length. With 5 missions the left gets 0, 2 and 4, the
        // right gets 1 and 3, and both panels receive 3.
        for(int i=0; i<MissionManager.Instance.m_stepMissionInfoList.Count; i++)
        {
            if (i % 2 == 0)
            {
                leftList.Add(MissionManager.Instance.m_stepMissionInfoList[i]);
                count++;
            }
            else
            {
                rightList.Add(MissionManager.Instance.m_stepMissionInfoList[i]);
            }
        }

        m_mission_left.SetMissionList(leftList, count);
        m_mission_right.SetMissionList(rightList, count);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
