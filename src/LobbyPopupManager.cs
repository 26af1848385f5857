/*
 * Runs lobby popups one at a time from a queue. StartLobbyPopupManager rebuilds m_stepList from
 * ApplicationManager.Instance.m_count and a mission check, then starts the first entry. Each popup
 * handler either shows UI and lets a callback or other code call EndPopup later, or ends the step
 * itself at once. EndPopup moves on only when it names the current popup, and FindNext drops the
 * head of the queue and starts the next one. A separate pause and resume path checks how long the
 * player was away after GoReview opened the store review, then either grants the reward or shows
 * the review prompt again.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyPopupManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in the constructor, so it points to the most recently constructed
    /// LobbyPopupManager.
    /// </summary>
    private static LobbyPopupManager m_instance;
    public static LobbyPopupManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    public enum PopupList
    {
        NONE,
        WARNING_MASSAGE,
        WEEKLY_RANK,
        DAILY_LOGIN,
        EVENT_PAGE,
        TEST_CHARACTER,
        REVIEW,
        ADFRESCA_DIALOG,
    }

    /// <summary>
    /// Queue of pending steps. Index 0 is the popup now running, and FindNext removes it only after
    /// that popup ends.
    /// </summary>
    private List<PopupList> m_stepList = new List<PopupList>();

    /// <summary>
    /// EndPopup(PopupList) compares against this value, so an end call for a popup that is not
    /// running is ignored.
    /// </summary>
    private PopupList m_currentPopup;

    /// <summary>
    /// The default DateTime means no review visit is pending. GoReview sets it, and the resume
    /// handler resets it to the default.
    /// </summary>
    private System.DateTime m_reviewTime = new System.DateTime();

    private static Dictionary<string, int> gg;

    public LobbyPopupManager()
    {
        m_instance = this;
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Clearing first keeps a repeated call from appending the same steps twice. Only the head is
    /// started here; the later steps run through EndPopup and FindNext.
    /// </summary>
    public void StartLobbyPopupManager()
    {
        m_stepList.Clear();
        AddPopupList();

        if (m_stepList.Count >0)
        {
            StartPopup(m_stepList[0]);
        }
    }
    void AddPopupList()
    {
        AddBagicPopup();
        AddSpacialPopup();
    }
    /// <summary>
    /// When m_count is 1, five steps are queued in this order: warning, weekly rank, attendance,
    /// event page, test character.
    /// </summary>
    void AddBagicPopup()
    {
        //게임 최초 진입시
        if (ApplicationManager.Instance.m_count == 1)
        {
            //프로필 경고 보여주기
            m_stepList.Add(PopupList.WARNING_MASSAGE);

            //주간 랭킹 보내주기
            m_stepList.Add(PopupList.WEEKLY_RANK);

            //출석체크하기
            m_stepList.Add(PopupList.DAILY_LOGIN);

            //이벤트 페이지가기
            m_stepList.Add(PopupList.EVENT_PAGE);

            //테스트 캐릭터 받아가기
            m_stepList.Add(PopupList.TEST_CHARACTER);
        }
    }
    /// <summary>
    /// REVIEW needs m_count to be 5 and mission 148 not yet complete, while ADFRESCA_DIALOG needs
    /// m_count to be 2. Together with the m_count == 1 check above, one start queues five steps,
    /// one step or none.
    /// </summary>
    void AddSpacialPopup()
    {
        if (ApplicationManager.Instance.m_count == 5 && !MissionManager.Instance.IsCompleteMission(148))
        {
            m_stepList.Add(PopupList.REVIEW);
        }

        if (ApplicationManager.Instance.m_count == 2)
        {
            m_stepList.Add(PopupList.ADFRESCA_DIALOG);
        }
    }

    //단계 시작하기
    public void StartPopup(PopupList popup)
    {
        ApplicationManager.Instance.ShowDebug(popup.ToString());

        m_currentPopup = popup;
        switch (m_currentPopup)
        {
            case PopupList.WARNING_MASSAGE:
                WarningCheck();
                break;
            case PopupList.DAILY_LOGIN:
                AttendanceCheck();
                break;
            case PopupList.EVENT_PAGE:
                EventPageCheck();
                break;
            case PopupList.TEST_CHARACTER:
                TestCharacterCheck();
                break;
            case PopupList.WEEKLY_RANK:
                // WEEKLY_RANK is handed to WeeklyRankDialog, and this method does not end that
                // step itself.
                WeeklyRankDialog.Instance.Check();
                break;
            case PopupList.REVIEW:
                // Accepting calls GoReview and declining calls the parameterless EndPopup, which
                // advances the queue without the current-popup check.
                PopupDialogManager.Instance.AddModalDialog(
                    new ModalDialogInfo(
                    LocalizationManager.Instance.GetText("키티러쉬와 즐거운 시간을\n보내고 있나요? 리뷰를 남겨주면\n사파이어 5개를 드려요"),
                    GoReview,
                    EndPopup,
                    ModalDialogInfo.ButtonType.REVIEW));
                break;
            case PopupList.ADFRESCA_DIALOG:
                // Ends the step straight away, so the queue simply moves past this entry.
                EndPopup(PopupList.ADFRESCA_DIALOG);
                break;
        }
    }

    //경고 메세지 확인
    public void WarningCheck()
    {
        if (ApplicationManager.Instance.m_blockMessage.Length > 0)
        {
            // OK and close both go to EndWarningMassage, which ends the WARNING_MASSAGE step.
            PopupDialogManager.Instance.AddModalDialog(
                new ModalDialogInfo(
                    ApplicationManager.Instance.m_blockMessage,
                    EndWarningMassage,
                    EndWarningMassage,
                    ModalDialogInfo.ButtonType.OK_ONLY));
            // Cleared right after the dialog is queued, so a later WarningCheck goes to the else
            // branch and ends the step at once.
            ApplicationManager.Instance.m_blockMessage = string.Empty;
        }
        else
        {
            Instance.EndPopup(PopupList.WARNING_MASSAGE);
        }
    }

    void EndWarningMassage()
    {
        Instance.EndPopup(PopupList.WARNING_MASSAGE);
    }

    public void EventPageCheck()
    {
        // The default of -1 matches no day of the month, so the first run always opens the page.
        // Opening the page does not end the step here.
        if (PlayerPrefs.GetInt("EVENT_PAGE_TIME", -1) != System.DateTime.Now.Day)
        {
            PlayerPrefs.SetInt("EVENT_PAGE_TIME", System.DateTime.Now.Day);
            PopupDialogManager.Instance.AddURL("http://events.example/activity/");
        }
        else
        {
            Instance.EndPopup(PopupList.EVENT_PAGE);
        }
    }

    public void TestCharacterCheck()
    {
        PlayerCharacter character = PlayerCharacterManager.Instance.GetEventCharacter();
        if (character != null)
        {
            // The dialog receives the event character with 0 as its second argument. Ending the
            // step is not done here.
            GameObject dialog = PanelManager.Instance.ShowDialog("TestGameDialog");
            dialog.GetComponent<TestGameDialog>().SetTestCharacter(character.m_characterInfo.m_characterData.m_character, 0);
        }
        else
        {
            Instance.EndPopup(PopupList.TEST_CHARACTER);
        }
    }

    public void AttendanceCheck()
    {
        // Only sends the attendance request when attendance is possible. This method does not end
        // the step on that path.
        if (ApplicationManager.Instance.m_gameNetClient.m_attend.IsAttendPossible)
        {
            ApplicationManager.Instance.m_gameNetClient.RequestAttend();
        }
        else
        {
            Instance.EndPopup(PopupList.DAILY_LOGIN);
        }
    }

    //게임 정지 재개
    void OnApplicationPlay(bool value)
    {
        //true = 게임 활성화
        //false = 게임 비활성화 
        if (value == true)
        {//재개 이벤트
            // Resume handling runs only while the loaded scene is "Lobby".
            switch (Application.loadedLevelName)
            {
                case "Lobby": //로비에서
                    // Skipped unless GoReview recorded a time that has not been handled yet.
                    if (m_reviewTime != new System.DateTime())
                    {
                        // Example: leaving at 10:00:00 and returning at 10:00:05 gives 5 seconds,
                        // so the reward path runs. Returning after 1.5 seconds gives 1, so the
                        // prompt is shown again. Both branches reset m_reviewTime first, so a
                        // later resume does not repeat this.
                        if (GetReviewDelayTime(System.DateTime.Now - m_reviewTime) >= 2)
                        {
                            m_reviewTime = new System.DateTime();
                            // Reports the WRITE_MARKET_REVIEW condition to MissionManager. Both
                            // buttons of the dialog then advance the queue through the
                            // parameterless EndPopup.
                            MissionManager.Instance.RequestMissionAction(Server.MissionData.Condition.WRITE_MARKET_REVIEW);

                            PopupDialogManager.Instance.AddModalDialog(
                                new ModalDialogInfo(
                                string.Format(LocalizationManager.Instance.GetText("사파이어{0}를 획득했어요"), 5),
                                EndPopup,
                                EndPopup,
                                ModalDialogInfo.ButtonType.OK_ONLY));
                        }
                        else
                        {
                            m_reviewTime = new System.DateTime();

                            PopupDialogManager.Instance.AddModalDialog(
                                new ModalDialogInfo(
                                LocalizationManager.Instance.GetText("키티러쉬와 즐거운 시간을\n보내고 있나요? 리뷰를 남겨주면\n사파이어 5개를 드려요"),
                                GoReview,
                                EndPopup,
                                ModalDialogInfo.ButtonType.REVIEW));
                        }
                    }
                    break;
            }
        }
        else
        {//정지 이벤트
        }
    }

    public void OnApplicationFocus(bool value)
    {
    }

    public void OnApplicationPause(bool value)
    {
        // A pause of true is passed on as play false, so OnApplicationPlay only has to handle the
        // play flag.
        OnApplicationPlay(!value);
    }

    int GetReviewDelayTime(System.TimeSpan pauseTime)
    {
        Debug.Log((int)pauseTime.TotalSeconds);
        // The cast truncates toward zero, so 1.9 seconds becomes 1.
        return  (int)pauseTime.TotalSeconds;
    }

    public void GoReview()
    {
        // Recorded before the store opens, so the elapsed time measured on resume covers the
        // visit.
        m_reviewTime = System.DateTime.Now;
        MAndroidManager.Instance.AndroidGoReview();
    }

    /// <summary>
    /// Used as a dialog callback with no popup argument, so it advances whatever step is current.
    /// </summary>
    private void EndPopup()
    {
        ApplicationManager.Instance.ShowDebug("EndPopup : " + m_currentPopup);
        FindNext();
    }

    //단계 끝내기
    public void EndPopup(PopupList popup)
    {
        // Mismatched end calls are logged and dropped, which keeps a stale callback from skipping
        // the running popup.
        if (m_currentPopup != popup)
        {
            ApplicationManager.Instance.ShowDebug("m_currentPopup : " + m_currentPopup + " , popup : " + popup);
            return;
        }
        FindNext(); 
    }

    void FindNext()
    {
        // Guards RemoveAt when an end call arrives after the queue is already empty.
        if (m_stepList.Count <= 0)
        {
            return;
        }

        m_stepList.RemoveAt(0);

        if (m_stepList.Count <= 0)
        {
            ApplicationManager.Instance.ShowDebug("EndLobbyPopup");
        }
        else
        {
            // StartPopup runs again from here, so a chain of steps that end at once is worked
            // through by nested calls.
            StartPopup(m_stepList[0]);
        }
    }
}
