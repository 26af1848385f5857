/*
 * Dialog for naming a character. SetCharacterName stores the id and shows the dialog. Saving sends
 * the typed name for that id, notifies the login panel when the Login scene is loaded, then hides
 * the dialog.
 */
using UnityEngine;

public class CharacterNameDialog : ButtonClickHandler
{
    bool isTutorial;
    short m_id;

    public GameObject m_saveButton;
    public GameObject m_skipButton;

    public UILabel m_inputLabel;

    // Use this for initialization
    void Start ()
    {
        RegisterButtonClickFuntion (m_saveButton, OnClickSaveButton);
        RegisterButtonClickFuntion(m_skipButton, OnClickSkipButton);
    }

    void OnEnable()
    {
       
    }

    // Update is called once per frame
    void Update ()
    {
    }

    void OnClickSkipButton()
    {
        // Skip only hides the dialog; no name is sent.
        gameObject.SetActive(false);
    }

    public void SetCharacterName(short id)
    {
        m_id = id;
        gameObject.SetActive(true);
    }

    void OnClickSaveButton()
    {
        // A name longer than 8 characters hides the dialog and shows an OK-only notice whose
        // callback, AgainShow, reopens it for the same id.
        if (m_inputLabel.text.Length > 8)
        {
            PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("8자 안으로 해주세요~"), AgainShow, null, ModalDialogInfo.ButtonType.OK_ONLY));
            gameObject.SetActive(false);
            return;
        }

        PlayerCharacterManager.Instance.RequestCharacterName(m_id, m_inputLabel.text);

        if (Application.loadedLevelName == "Login")
        {
            LogInPanel.Instance.OnFinishNaming();
        }

        gameObject.SetActive(false);
    }

    void AgainShow()
    {
        SetCharacterName(m_id);
    }
}
