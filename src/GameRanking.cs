/*
 * Shows the rank-up panel of the result sequence. On each enable it fills the player's bar and the
 * bar of the friend ranked directly below, shows how many places the player climbed, and shows the
 * event tag when either captain mission is still open. The OK button hands control back to
 * GameResultManager, which moves on to its next queued panel.
 */
using UnityEngine;

public class GameRanking : ButtonClickHandler {

    public GameObject m_okButon;
    public GameObject m_boastButton;

    public UILabel m_winFriendCountLabel;

    public RankBar m_myRank;
    public RankBar m_friendRank;

    /// <summary>
    /// Filled by GameResultManager through SetBeforeRank before the result is sent, so it holds the
    /// weekly rank from before this game.
    /// </summary>
    private int m_beforeRank = 0;

    public GameObject m_eventTag;

    void Start()
    {
        RegisterButtonClickFuntion(m_okButon, new ButtonClickListener.OnClickFunction(GameResultManager.Instance.OnEndCurrentPanel));
        RegisterButtonClickFuntion(m_boastButton, new ButtonClickListener.OnClickFunction(OnClickBoastButton));
    }

    void OnEnable()
    {
        GameResultManager.Instance.m_currentType = GameResultManager.Type.RANKING;

        SoundManager.Instance.PlaySound("result_change_ranking");

        SetMe();
        SetFriend();

        // Places climbed is the old rank minus the new one; before 10 and now 7 gives 3 in the
        // localized format.
        m_winFriendCountLabel.text = string.Format(
                                    LocalizationManager.Instance.GetText("{0}명"),
                                    m_beforeRank - ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_weeklyRank
                                    );

        CheckMission();
    }

    private void CheckMission()
    {
        // The tag shows if either captain mission is possible and not yet complete, and hides
        // otherwise.
        bool bExist = false;

        Server.MissionInfo missionInfo1 = ApplicationManager.Instance.m_gameNetClient.m_missions.GetMissionInfo((int)Server.MissionData.Index.Captain1);
        if (missionInfo1.m_missionData.IsPossible() == true && missionInfo1.IsComplete() == false)
        {
            bExist = true;
        }
        Server.MissionInfo missionInfo2 = ApplicationManager.Instance.m_gameNetClient.m_missions.GetMissionInfo((int)Server.MissionData.Index.Captain2);
        if(missionInfo2.m_missionData.IsPossible() == true && missionInfo2.IsComplete() == false)
        {
            bExist = true;
        }

        m_eventTag.SetActive(bExist);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnClickBoastButton()
    {
        PanelManager.Instance.GetGameObjectInHierachy("SNSBoastDialog").GetComponent<SNSBoastDialog>().SetType(
            SNSBoastDialog.Type.Rank,
            ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_weeklyRank
            );
        PanelManager.Instance.GetGameObjectInHierachy("SNSBoastDialog").SetActive(true);
    }

    private void SetMe()
    {
        m_myRank.SetUserInfo(ApplicationManager.Instance.m_gameNetClient.m_playerInfo);
    }

    private void SetFriend()
    {
        foreach (Server.FriendInfo friend in ApplicationManager.Instance.m_gameNetClient.m_friends.m_friendList)
        {
            // A larger rank number is a lower place, so this picks the friend one place below the
            // player, for example rank 8 when the player is 7. When no friend matches, the friend
            // bar keeps whatever it showed before.
            if(friend.m_weeklyRank == ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_weeklyRank + 1)
            {
                m_friendRank.SetUserInfo(friend);
                return;
            }
        }
    }

    public void SetBeforeRank(int beforeRank)
    {
        m_beforeRank = beforeRank;
    }
}
