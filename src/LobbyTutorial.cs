/*
 * Runs a step-by-step lobby tutorial as a small state machine. StartTutorial picks one of two
 * scripts, each made of a step-type array, a text array and a button list, and enabling the object
 * resets the counters and starts step 0. Each step type has a Next routine, which shows text,
 * points the pinger at a button or hands control away, and an Over routine that undoes it.
 * NextStep calls Over, advances m_totalStep, then calls the next Next. Steps advance from outside
 * through OnClickStepButton, OnCompleteMission and OnEndDelegate, or after two seconds for plain
 * text steps. After the last step a modal dialog is shown with StartGame and EndTutorial as
 * callbacks.
 */
using Server;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LobbyTutorial : MonoBehaviour
{
    /// <summary>
    /// Step kinds are stored as ints in the stepType arrays. OverStep, StartStep and
    /// OnClickStepButton switch on these values.
    /// </summary>
    public enum TutorialType
    {
        TEXT,
        TEXT_BUTTON,
        DELEGATE,
        TEXT_BUTTON_FIND,
        TEXT_MISSION
    }

    public enum TextPositionType
    {
        LEFT,
        RIGHT,
    }

    /// <summary>
    /// Target of TEXT_BUTTON_FIND steps, looked up at run time by FindButtonNext from dialog item
    /// lists rather than taken from an inspector list.
    /// </summary>
    private GameObject m_findButton = null;

    /// <summary>
    /// The active script chosen by StartTutorial. It must be set before OnEnable runs StartStep,
    /// which indexes it.
    /// </summary>
    private int[] m_currentStepType;
    private List<ButtonClickListener> m_currentButtonStepList;
    private string[] m_currentTextStepList;

    /// <summary>
    /// Level 0 script of twenty steps. Nine TEXT_BUTTON steps consume m_buttonStepList_0 in order.
    /// The three TEXT_BUTTON_FIND and three TEXT_MISSION steps match the three cases in
    /// FindButtonNext and MissionNext. Every step except the two DELEGATE steps advances
    /// m_textStep, giving text indices 0 to 17.
    /// </summary>
    int[] stepType_0 = new int[] 
    {   
        (int)TutorialType.TEXT_BUTTON, 
        (int)TutorialType.TEXT_MISSION, 
        (int)TutorialType.TEXT_BUTTON, 
        (int)TutorialType.DELEGATE, 
        (int)TutorialType.TEXT_BUTTON, 
        (int)TutorialType.TEXT, 
        (int)TutorialType.TEXT_BUTTON_FIND, 
        (int)TutorialType.TEXT_MISSION, 
        (int)TutorialType.TEXT_BUTTON, 
        (int)TutorialType.TEXT_BUTTON, 
        (int)TutorialType.TEXT_BUTTON, 
        (int)TutorialType.TEXT, 
        (int)TutorialType.TEXT_BUTTON, 
        (int)TutorialType.TEXT_BUTTON_FIND, 
        (int)TutorialType.TEXT_BUTTON, 
        (int)TutorialType.TEXT_BUTTON_FIND, 
        (int)TutorialType.TEXT_MISSION, 
        (int)TutorialType.TEXT_BUTTON, 
        (int)TutorialType.DELEGATE, 
        (int)TutorialType.TEXT
    };

    /// <summary>
    /// Eighteen lines, one per text index the level 0 script produces.
    /// </summary>
    string[] m_textStepList_0 = new string[]
     {
         "많은 점수를 얻기 위해서는\n펫이 꼭 필요해요! 화면에 보이는\n[ff0000]펫 구입하기 버튼[-]을 누르세요!",
         "펫을 부화시켜야 하는데\n부화기를 사용하려면\n사파이어와 코인이 필요해요!",
         "처음이시니 펫 부화비용을 드릴께요!\n[ff0000]부화하기 버튼[-]을 누르세요!!",
         "[ff0000]닫기 버튼[-]을 눌러서\n전 화면으로 가주세요!",
         "획득한 펫이 마음에 드나요?\n획득 한 펫은 레벨을\n올리면 강력해져요!!",
         "화면에 보이는\n[ff0000]십자 버튼[-]을 눌러보세요!",
         "레벨업 비용을 드렸어요",
         "레벨업 버튼을 누르면\n펫 레벨이 올라가요!\n한번 [ff0000]레벨업 버튼[-]을 눌러보세요!",
         "[ff0000]닫기 버튼[-]을 눌러서\n전 화면으로 가주세요!",
         "이제는 펫 합성 하기를 알려줄께요!\n[ff0000]펫 합성하기 버튼[-]을 눌러보세요!",
         "합성을 하면 등급이 올라가는데\n합성조건은 등급이 같은\n최고레벨 펫이 있어야해요!",
         "마침 같은 등급 펫도 있고\n최고 레벨이니 합성을 해보죠!\n화면에 보이는 [ff0000]버튼[-]을 눌러주세요!",
         "합성할 펫을 선택해주세요!",
         "합성할 펫이 들어가 있죠?\n옆에 있는 [ff0000]버튼[-]도 한번 눌러보세요!",
         "저기 보이는 펫하고 합성을\n할껍니다. 펫을 선택해주세요!",
         "합성 할 펫이 모두 들어가있네요!\n합성 비용을 드렸어요",
         "[ff0000]합성 버튼[-]을 눌러서\n다음 등급의 펫으로\n합성해보세요!",
         "어때요? 마음에 드는 펫인가요?\n이제 게임을 시작해서\n펫의 능력을 확인해볼까요?"
     };

    /// <summary>
    /// Level 1 script of seven steps: three buttons from m_buttonStepList_1, one found button, one
    /// mission and one DELEGATE step. That gives six text indices, matching the six lines below.
    /// </summary>
    int[] stepType_1 = new int[] 
    {   
        (int)TutorialType.TEXT_BUTTON,
        (int)TutorialType.TEXT_MISSION, 
        (int)TutorialType.TEXT_BUTTON, 
        (int)TutorialType.DELEGATE, 
        (int)TutorialType.TEXT_BUTTON, 
        (int)TutorialType.TEXT_BUTTON_FIND, 
        (int)TutorialType.TEXT
    };

    string[] m_textStepList_1 = new string[]
     {
         "화면에 보이는\n[ff0000]주얼리 구입하기 버튼[-]을\n누르세요!",
         "주얼리를 구입하기 위해서는\n사파이어와 코인이 필요해요!",
         "제가 주얼리 구입 상자\n비용을 드릴께요!\n[ff0000]구매하기 버튼[-]을 누르세요!!",
         "[ff0000]닫기 버튼[-]을 눌러서\n전 화면으로 가주세요!",
         "화면에 보이는\n[ff0000]선택하기 버튼[-]을 눌러주세요!",
         "장착한 주얼리를 교체하고 싶으면\n다른 주얼리의 장착하기 버튼을\n누르면 교체할 수 있어요!"
     };

    /// <summary>
    /// Read in order by TEXT_BUTTON steps. Level 0 needs at least nine entries and level 1 at least
    /// three.
    /// </summary>
    public List<ButtonClickListener> m_buttonStepList_0;
    public List<ButtonClickListener> m_buttonStepList_1;
    public GameObject m_background;
    public GameObject m_pinger;
    public MNGUISpriteAnimation m_helper;
    public UILabel m_textLabel;
    public GameObject m_textObejct;
    public GameObject m_textBack;

    /// <summary>
    /// The -1 counters are pre-incremented by their Next routines, so their first use reads index
    /// 0. m_totalStep starts at 0 because StartStep reads it directly.
    /// </summary>
    private int m_totalStep = -1;
    private int m_findButtonStep = -1;
    private int m_textStep = -1;
    private int m_buttonStep = -1;
    private int m_missionStep = -1;

    private int m_tutorialLevel;

    private bool m_labelBackPositionLeft = true;
    /// <summary>
    /// Used by GetColliderCenterZ to move a highlighted button's collider centre along z.
    /// </summary>
    private float m_colliderCenterZ = -90;
    /// <summary>
    /// Holds the BoxCollider centre saved by ReadyButtonClick and restored by the matching Over
    /// routine. Only one button's centre is kept at a time.
    /// </summary>
    private Vector3 m_beforeColliderScale;

    private static LobbyTutorial m_instance;

    /// <summary>
    /// Records the instance when Unity constructs the component, so Instance is set before any
    /// MonoBehaviour callback runs. The last one constructed wins.
    /// </summary>
    public LobbyTutorial()
    {
        LobbyTutorial.m_instance = this;
    }

    #region update

    public static LobbyTutorial Instance
    {
        get
        {
            return m_instance;
        }
    }

    #endregion

    #region public & private function

    /// <summary>
    /// Only levels 0 and 1 choose a script, and any other level returns without activating the
    /// object. Activation fires OnEnable, which starts step 0, so the script must be chosen first.
    /// If the object is already active, SetActive(true) does not fire OnEnable again.
    /// </summary>
    public void StartTutorial( int level)
    {
        m_tutorialLevel = level;

        switch ( m_tutorialLevel)
        {
            case 0:
                MissionManager.Instance.RequestMissionAction( MissionData.Condition.TUTORIAL_MAIN_START) ;
                
                m_currentStepType = stepType_0;
                m_currentButtonStepList = m_buttonStepList_0;
                m_currentTextStepList = m_textStepList_0;
            break ;
            case 1:
                MissionManager.Instance.RequestMissionAction( MissionData.Condition.TUTORIAL_MAIN2_START) ;
                m_currentStepType = stepType_1;
                m_currentButtonStepList = m_buttonStepList_1;
                m_currentTextStepList = m_textStepList_1;
            break ;
            default :
            return ;
        }

        gameObject.SetActive(true) ;
    }

    #endregion

    #region MonoBehaviour function

    // Use this for initialization
	
    void Start()
    {
        m_helper.SetAnimationData( PlayerCharacterManager.Instance.GetCharacter(9).m_aniData);
    }

    // Update is called once per frame

    void Update()
    {
        // During a TEXT_BUTTON_FIND step, with both objects active, this keeps the pinger on the
        // found button if it moves after ReadyButtonClick placed it. The Length check keeps the
        // index in range once the script is past its end.
        if (m_currentStepType.Length > m_totalStep && m_currentStepType[m_totalStep] == (int)TutorialType.TEXT_BUTTON_FIND && m_findButton.activeInHierarchy && m_pinger.activeInHierarchy)
        {
            Vector3 position = m_findButton.transform.position;
            position.z = 0;

            if (position != m_pinger.transform.localPosition)
            {
                m_pinger.transform.localPosition = position;
            }
        }
    }

    void OnEnable()
    {
        // Every activation replays the current script from step 0 with all sub-counters back at
        // -1.
        m_totalStep = 0;
        m_findButtonStep = -1;
        m_textStep = -1;
        m_buttonStep = -1;
        m_missionStep = -1;

        StartStep();
    }

    #endregion

    #region TextStep

    void TextOver()
    {
    }

    /// <summary>
    /// Shows the next line and starts the two-second ShowText timer in parallel with the 0.4 s
    /// label reveal. Plain text steps end only by that timer.
    /// </summary>
    void TextNext()
    {
        StartCoroutine(NextTextLabel()) ;
        StartCoroutine(ShowText());
    }

    #endregion

    #region ButtonTextStep

    void ButtonTextOver()
    {
        // Undoes ButtonTextNext by hiding the pointer and restoring the collider centre saved by
        // ReadyButtonClick.
        m_pinger.SetActive(false);
        m_currentButtonStepList[m_buttonStep].GetComponent<BoxCollider>().center = m_beforeColliderScale;
    }

    void ButtonTextNext()
    {
        // Pre-increment picks the next button in list order, so the first TEXT_BUTTON step uses
        // index 0.
        m_buttonStep++; 
        ReadyButtonClick(m_currentButtonStepList[m_buttonStep].gameObject); 
        m_pinger.SetActive(true);
    }

    #endregion

    #region DelegateStep

    /// <summary>
    /// Brings back the background that DelegateNext hid.
    /// </summary>
    void DelegateOver()
    {
        m_background.SetActive(true);
    }

    /// <summary>
    /// Hides text, pointer and background and shows no new line, so m_textStep does not move. The
    /// step ends only when OnEndDelegate is called.
    /// </summary>
    void DelegateNext()
    {
        m_textObejct.SetActive(false) ;
        m_pinger.SetActive(false);
        m_background.SetActive(false);
    }

    #endregion

    #region MissionStep

    void MissionOver()
    {
    }

    void MissionNext()
    {
        // Each mission step requests the next tutorial condition in order. For example, level 0's
        // second TEXT_MISSION step has m_missionStep 1 and requests TUTORIAL_PET_LEVELUP.
        m_missionStep++;

        if ( m_tutorialLevel == 0)
        {
            switch (m_missionStep)
            {
                case 0:
                    MissionManager.Instance.RequestMissionAction( MissionData.Condition.TUTORIAL_PET_GAMBLE);
                break;
                case 1:
                    MissionManager.Instance.RequestMissionAction( MissionData.Condition.TUTORIAL_PET_LEVELUP);
                break;
                case 2:
                    MissionManager.Instance.RequestMissionAction( MissionData.Condition.TUTORIAL_PET_MIX);
                break;
            }
        }
        else if ( m_tutorialLevel == 1)
        {
            switch (m_missionStep)
            {
                case 0:
                    MissionManager.Instance.RequestMissionAction( MissionData.Condition.TUTORIAL_JEWELRY_GAMBLE);
                break;
            }

        }

        // Mission steps end through OnCompleteMission, not by timer or click.
        StartCoroutine(NextTextLabel()) ;
    }
    #endregion

    #region FindButtonStep

    void FindButtonOver()
    {
        m_pinger.SetActive(false);
        m_findButton.GetComponent<BoxCollider>().center = m_beforeColliderScale;
    }

    void FindButtonNext()
    {
        // Pre-increment picks which looked-up button this find step targets. If a lookup returns
        // null, m_findButton keeps its previous value.
        m_findButtonStep++;

        if (m_tutorialLevel == 0)
        {
            switch (m_findButtonStep)
            {
                case 0:
                    PetItem petItem = PetDialog.Instance.GetPetItem(1); //  마지막 펫 리스트

                    if (petItem != null)
                    {
                        m_findButton = petItem.m_levelUpButton;
                    }
                    break;

                case 1:
                    InventoryPetItem inventoryPetItem = InventoryPetDialog.Instance.GetInventoryPetItem(0);

                    if (inventoryPetItem!= null)
                    {
                        m_findButton = inventoryPetItem.m_button;
                    }
                    break;

                case 2:
                    InventoryPetItem inventoryPetItem1 = InventoryPetDialog.Instance.GetInventoryPetItem(1);
                        if (inventoryPetItem1!= null)
                        {
                            m_findButton = inventoryPetItem1.m_button;
                        }
                    break;
            }
        }
        else if (m_tutorialLevel == 1)
        {
            switch (m_findButtonStep)
            {
                case 0:
                    JewerlyItem jewerlyItem = JewerlyDialog.Instance.GetActiveItem();

                    if (jewerlyItem != null)
                    {
                        m_findButton = jewerlyItem.m_bottomButton;
                    }
                    break;
            }
        }

        // ReadyButtonClick needs a button that has a BoxCollider.
        ReadyButtonClick( m_findButton);
    }

    void ReadyButtonClick(GameObject button)
    {
        // NextStep always runs OverStep before the next step starts, so this single saved centre
        // is restored before it is overwritten.
        m_beforeColliderScale = button.GetComponent<BoxCollider>().center;
        // Only z changes. For example, a button at world z 0 with centre z 0 gets centre z -90.
        button.GetComponent<BoxCollider>().center = new Vector3(button.GetComponent<BoxCollider>().center.x, button.GetComponent<BoxCollider>().center.y, GetColliderCenterZ(button)); ;

        Vector3 position = button.transform.position;
        position.z = 0;
        m_pinger.transform.localPosition = position;
        m_pinger.SetActive(true);

        // Every button and find step also advances the text, so each consumes one text index.
        StartCoroutine(NextTextLabel()) ;
    }

    #endregion

    void MoveLeft()
    {
        // World x 0 counts as the left placement. MoveLeft returns there and MoveRight only runs
        // from there, so neither shift is applied twice.
        if (m_textObejct.transform.position.x == 0)
            return ;

        m_textObejct.transform.Translate( -590, 0, 0);
        m_textLabel.transform.Translate( 300, 0, 0);

        m_textBack.transform.localPosition = new Vector3 (275, m_textBack.transform.localPosition.y, m_textBack.transform.localPosition.z);
        m_labelBackPositionLeft = true;
    }

    void MoveRight()
    {
        if ( m_textObejct.transform.position.x != 0)
            return;

        m_textObejct.transform.Translate( 590, 0, 0);
        m_textLabel.transform.Translate( -300, 0, 0);
        m_textBack.transform.localPosition = new Vector3 (-20, m_textBack.transform.localPosition.y, m_textBack.transform.localPosition.z);
        m_labelBackPositionLeft = false;
    }

    private IEnumerator NextTextLabel()
    {
        // Each call advances one text index, and the switch changes side only at listed indices.
        // For example, at level 0 index 4 moves the bubble right, it stays there through index 6,
        // and index 7 moves it left.
        m_textStep++;

        if ( m_tutorialLevel == 0)
        {
            switch ( m_textStep)
            {
                case 0 :
                    MoveRight();
                    break;
                case 1:
                    MoveLeft();
                    break;
                case 4:
                    MoveRight();
                    break;
                case 7:
                    MoveLeft();
                    break;
                case 9:
                    MoveRight();
                    break;
                case 15:
                    MoveLeft();
                    break;
            }
        }
        else if ( m_tutorialLevel == 1)
        {
            switch ( m_textStep)
            {
                case 0 :
                    MoveRight();
                    break;
                case 1:
                    MoveLeft();
                    break;
                case 2:
                    MoveRight();
                    break;
                case 3:
                    MoveLeft();
                    break;
                case 4:
                    MoveRight();
                    break;
            }
        }


        // Plays the bubble animation for the side set by MoveLeft or MoveRight.
        if ( m_labelBackPositionLeft)
        {
            m_textBack.animation.Play( "TutorialLeftTextBack") ;
        }
        else
        {
            m_textBack.animation.Play( "TutorialRightTextBack") ;
        }

        // Hides the label for 0.4 s while the animation plays, then shows it with the new line.
        m_textLabel.gameObject.SetActive(false) ;
        yield return new WaitForSeconds(0.4f);
        m_textLabel.gameObject.SetActive(true) ;
        m_textObejct.SetActive(true) ;
        // Text is looked up by level and the index as a string. For example, level 1 with text
        // index 2 uses key "2".
        m_textLabel.text = LocalizationManager.Instance.GetLobbyTutorialText( m_tutorialLevel, string.Empty+ m_textStep);
        m_helper.StartAni();
    }

    /// <summary>
    /// Runs cleanup for the step at m_totalStep, so it must be called before that counter moves.
    /// </summary>
    void OverStep()
    {
        switch ( m_currentStepType[m_totalStep])
        {
            case (int)TutorialType.TEXT:
                TextOver();
            break;
            case (int)TutorialType.TEXT_BUTTON:
                ButtonTextOver();
            break;
            case (int)TutorialType.DELEGATE:
                DelegateOver();
            break;
            case (int)TutorialType.TEXT_BUTTON_FIND:
                FindButtonOver();
            break;
            case (int)TutorialType.TEXT_MISSION:
                MissionOver();
            break;
        }
    }

    void StartStep()
    {
        switch ( m_currentStepType[m_totalStep])
        {
            case (int)TutorialType.TEXT:
                TextNext();
            break;
            case (int)TutorialType.TEXT_BUTTON:
                ButtonTextNext();
            break;
            case (int)TutorialType.DELEGATE:
                DelegateNext();
            break;
            case (int)TutorialType.TEXT_BUTTON_FIND:
                FindButtonNext();
            break;
            case (int)TutorialType.TEXT_MISSION:
                MissionNext();
            break;
        }
    }

    /// <summary>
    /// The single advance point for timer, clicks, missions and delegates: cleanup, then increment,
    /// then either start the next step or finish.
    /// </summary>
    public void NextStep()
    {
        OverStep();

        m_totalStep++;

        if ( m_totalStep >= m_currentStepType.Length)
        {
            // The all-tutorial condition is requested only when missions 146 and 147 both report
            // complete. Otherwise only the dialog appears.
            if (MissionManager.Instance.IsCompleteMission(146) &&
                MissionManager.Instance.IsCompleteMission(147))
            {
                MissionManager.Instance.RequestMissionAction(MissionData.Condition.TUTORIAL_ALL);
                
                //  튜토리얼 ADBrix 이벤트
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.fristTimeExperience, "tutorial_complete", string.Empty); //  튜토리얼 끝 로비에서 끝남
            }

            // m_totalStep stays past the end from here on, so OnClickStepButton, OnCompleteMission
            // and Update ignore further events.
            PopupDialogManager.Instance.AddModalDialog(
                new ModalDialogInfo(
                LocalizationManager.Instance.GetText("달리러 갈까요?"),
                StartGame,
                EndTutorial,
                ModalDialogInfo.ButtonType.NORMAL));
        }
        else
        {
            StartStep() ;
        }
    }

    void EndTutorial()
    {
        gameObject.SetActive(false);   
    }

    void StartGame()
    {
        StartCoroutine( AutoGameStart());
    }

    IEnumerator AutoGameStart()
    {
        // Defers by one frame, then presses the GameReady start button and deactivates the
        // tutorial.
        yield return null;
        PanelManager.Instance.GetGameObjectInHierachy("GameReady").GetComponent<GameReady>().OnClickGameStartButton();
        EndTutorial();
    }

    /// <summary>
    /// Cancels the object's world z and current centre z against the target. For example, object z
    /// 10 and centre z 5 give -90 - 15 = -105.
    /// </summary>
    float GetColliderCenterZ(GameObject obj)
    {
        return m_colliderCenterZ - (obj.transform.position.z + obj.GetComponent<BoxCollider>().center.z);
    }

    IEnumerator ShowText()
    {
        yield return new WaitForSeconds(2);
        NextStep();
    }

    public void OnClickStepButton( ButtonClickListener buttonClickListener)
    {
        // Ignores clicks once the script has run past its last step.
        if ( m_currentStepType.Length <= m_totalStep)
            return;

        switch ( m_currentStepType[ m_totalStep])
        {
            case (int)TutorialType.TEXT_BUTTON:
            // Only the button expected by the current step advances it, and clicks on any other
            // registered button are ignored.
            if (m_currentButtonStepList[m_buttonStep] == buttonClickListener)
            {
                NextStep() ;
            }
            break ;

            case (int)TutorialType.TEXT_BUTTON_FIND:
            // Matches the clicked listener against the one on the looked-up button.
            if ( m_findButton.GetComponent<ButtonClickListener>() == buttonClickListener)
            {
                NextStep();
            }
            break ;
        }   
    }

    public void OnCompleteMission()
    {
        if ( m_currentStepType.Length <= m_totalStep)
            return;

        // Any mission completion advances a TEXT_MISSION step, whichever mission it was.
        if ( m_currentStepType[ m_totalStep] == (int)TutorialType.TEXT_MISSION)
        {
            NextStep() ;
        }
    }

    /// <summary>
    /// Advances whatever step is current, without checking its type.
    /// </summary>
    public void OnEndDelegate()
    {
        NextStep();
    }
}
