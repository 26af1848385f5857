/*
 * Shows the level-up panel of the result sequence. On each enable it displays the new level, a
 * fixed 2000-coin reward and the point bonus, reports the level and coins to analytics, and shows
 * the event tag when either captain mission is still open. The boast button opens the social
 * dialog with the level captured on enable, and OK advances GameResultManager's queue.
 */
using UnityEngine;

public class LevelUp : ButtonClickHandler {

    public PointLabel m_levelLabel;
    public PointLabel m_gemLabel;
    public PointLabel m_coinLabel;
    public PointLabel m_bonusLabel;

    public GameObject m_okButton;
    public GameObject m_boastButton;

    public GameObject m_eventTag;

    private int m_level = 0;

    void Awake()
    {
        RegisterButtonClickFuntion(m_okButton, new ButtonClickListener.OnClickFunction(GameResultManager.Instance.OnEndCurrentPanel));
        RegisterButtonClickFuntion(m_boastButton, new ButtonClickListener.OnClickFunction(OnClickBoastButton));
    }

	// Use this for initialization
	void Start () {
	}
	
    void OnEnable()
    {
        GameResultManager.Instance.m_currentType = GameResultManager.Type.LEVELUP;

        SoundManager.Instance.PlaySound("game_lv_up");

        // Captured here so the boast dialog uses the level shown on this panel.
        m_level = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_level;

        m_levelLabel.OnChangeValue(m_level);

        TalkingDataManager.Instance.OnLevelUp(m_level);
        // The coin reward is a fixed 2000 in both the label and the analytics event; it is not
        // read from the server.
        m_coinLabel.OnChangeValue(2000);
        TalkingDataManager.Instance.OnEventGetCoin("Levelup", 2000);

        // The fractional bonus is shown as a truncated percentage, such as 0.3 becoming 30.
        m_bonusLabel.OnChangeValue((int)(ApplicationManager.Instance.m_gameNetClient.m_playerInfo.GetPointBonus() * 100.0));

        // The retention event takes the level as a string.
        ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "user_level", string.Format("{0}", m_level));

        CheckMission();
    }

    private void CheckMission()
    {
        // Same rule as the ranking panel: the tag shows if either captain mission is possible and
        // not complete.
        bool bExist = false;

        Server.MissionInfo missionInfo1 = ApplicationManager.Instance.m_gameNetClient.m_missions.GetMissionInfo((int)Server.MissionData.Index.Captain1);
        if (missionInfo1.m_missionData.IsPossible() == true && missionInfo1.IsComplete() == false)
        {
            bExist = true;
        }
        Server.MissionInfo missionInfo2 = ApplicationManager.Instance.m_gameNetClient.m_missions.GetMissionInfo((int)Server.MissionData.Index.Captain2);
        if (missionInfo2.m_missionData.IsPossible() == true && missionInfo2.IsComplete() == false)
        {
            bExist = true;
        }

        m_eventTag.SetActive(bExist);
    }

	// Update is called once per frame
	void Update () {
	
	}

    void OnClickBoastButton()
    {
        PanelManager.Instance.GetGameObjectInHierachy("SNSBoastDialog").GetComponent<SNSBoastDialog>().SetType(
            SNSBoastDialog.Type.LevelUp,
            m_level
            );
        PanelManager.Instance.GetGameObjectInHierachy("SNSBoastDialog").SetActive(true);
    }
}
