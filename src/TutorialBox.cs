/*
 * Shows the in-game tutorial's prompt box with an optional hand hint or touch toast, and hides it
 * on a countdown. SetStep shows the next localized step text by an internal step counter and runs
 * side effects tied to certain step numbers. SetText shows given text without advancing the
 * counter. isEndTutorial reports when 33 steps have been shown. Update counts the display time
 * down and calls OnEndShow, which hides everything.
 */
using UnityEngine;

public class TutorialBox : MonoBehaviour {

    public enum TutorialType
    {
        Start,
        Jump,
        Slide,
        UnSlide,
        Down,
        Tab,
        Show,
        End,
    }

    public UISprite m_back;
    public UILabel m_label;

    public GameObject m_tutorialHand { get; set; }
    public GameObject m_leftHand { get; set; }
    public GameObject m_rightHand { get; set; }

    public GameObject m_tutorialTouchItem { get; set; }

    private IngameAlarmToast m_toast;

    private float m_remindTime = 0.0f;

    void Awake()
    {
        m_tutorialTouchItem = PanelManager.Instance.GetGameObjectInHierachy("TutorialTouchItem");

        m_tutorialHand = PanelManager.Instance.GetGameObjectInHierachy("TutorialHands");
        m_leftHand = m_tutorialHand.transform.FindChild("Hand_left").gameObject;
        m_rightHand = m_tutorialHand.transform.FindChild("Hand_right").gameObject;

        m_toast = GameManager.Instance.m_alarmToast;

        // For the "ch" country code the left and right hand objects are swapped, so Jump shows the
        // right-hand object and the other hints show the left-hand one.
        if (LocalizationManager.Instance.GetContry() == "ch")
        {
            GameObject temp = m_leftHand;
            m_leftHand = m_rightHand;
            m_rightHand = temp;
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Decreases by 0.02 per frame, so the default time of 100 lasts 5000 frames. A time of 0
        // or less leaves the box shown until OnEndShow is called.
        if (m_remindTime > 0.0f)
        {
            m_remindTime -= 0.02f;
            if (m_remindTime <= 0.0f)
            {
                OnEndShow();
            }
        }
	}

    /// <summary>
    /// Counts the steps shown so far; it is used both as the localization key and to trigger the
    /// step-specific actions.
    /// </summary>
    private int m_stepIndex = 0;

    public void SetStep(TutorialType tutorialType, float time = 100)
    {
        // The switch uses the index before it is incremented: the touch item appears when the 20th
        // step is shown (index 19), and fever control is enabled at index 31.
        switch(m_stepIndex)
        {
            case 19:
                m_tutorialTouchItem.SetActive(true);
                break;

            case 31:
                Player.Instance.m_feverMove.SetControll(true);
                break;
        }

        m_remindTime = time;
        m_back.gameObject.SetActive(true);
        m_label.gameObject.SetActive(true);
        // The key is the step index as a string, so the first call reads key "0".
        m_label.text = LocalizationManager.Instance.GetGameTutorial("" + m_stepIndex++);

        // SetStep never hides a hand, so a hand shown by an earlier step stays visible until
        // OnEndShow.
        switch (tutorialType)
        {
            case TutorialType.Show:
                break;

            case TutorialType.Start:
                break;

            case TutorialType.Jump:
                m_leftHand.SetActive(true);
                break;

            case TutorialType.Slide:
                m_rightHand.SetActive(true);
                break;

            case TutorialType.UnSlide:
                m_rightHand.SetActive(true);
                break;

            case TutorialType.Down:
                m_rightHand.SetActive(true);
                break;

            case TutorialType.Tab:
                m_toast.StartShowText(LocalizationManager.Instance.GetText("진행하시려면 화면을 터치 해주세요"));
                break;

            case TutorialType.End:
                break;
        }
    }

    public bool isEndTutorial ()
    {
        // True only at exactly 33, meaning steps 0 to 32 have all been shown; further SetStep
        // calls make it false again.
        if (this.m_stepIndex == 33)
            return true;

        return false;
    }

    /// <summary>
    /// Does not touch the step counter or the step actions; the Tab toast here passes its text
    /// without localization.
    /// </summary>
    public void SetText(string text, TutorialType tutorialType, float time = 100)
    {
        m_remindTime = time;
        m_back.gameObject.SetActive(true);
        m_label.gameObject.SetActive(true);
        m_label.text = text;

        switch (tutorialType)
        {
            case TutorialType.Start:
                break;

            case TutorialType.Jump:
                m_leftHand.SetActive(true);
                break;

            case TutorialType.Slide:
                m_rightHand.SetActive(true);
                break;

            case TutorialType.UnSlide:
                m_rightHand.SetActive(true);
                break;

            case TutorialType.Down:
                m_rightHand.SetActive(true);
                break;

            case TutorialType.Tab:
                m_toast.StartShowText("진행하시려면 화면을 터치 해주세요");
                break;

            case TutorialType.End:
                break;
        }
    }

    public void OnEndShow()
    {
        m_remindTime = 0.0f;
        // Clears the timer first, so Update stops counting, and then hides the toast, the box, the
        // label and both hands.
        m_toast.EndShewText();
        m_back.gameObject.SetActive(false);
        m_label.gameObject.SetActive(false);
        m_leftHand.SetActive(false);
        m_rightHand.SetActive(false);
    }
}
