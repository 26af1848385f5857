/*
 * Dialog with a single exit button; clicking it asks the attached UIEffectPop component to run its
 * close-dialog routine.
 */
using UnityEngine;

public class BeforeRankDialog : ButtonClickHandler
{
    public GameObject m_exitButton;

    void Start()
    {
        RegisterButtonClickFuntion(m_exitButton, OnClickExitButton);
    }

    void Update()
    {        
    }

    void OnClickExitButton()
    {
        GetComponent<UIEffectPop>().OnCloseDialog();
    }
}
